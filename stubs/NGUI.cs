// Stand-in for NGUI 2's widgets: the values the game sets, nothing drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
	}

	public Sprite GetSprite(string name)
	{
		return new Sprite { name = name };
	}
}

public class UISprite : UIWidget
{
	public UIAtlas atlas = new UIAtlas();
	public UIAtlas.Sprite sprite;
}

public class UISlicedSprite : UISprite
{
}

// The host sends functionName to eventReceiver when the player drags the slider.
public class UISlider : MonoBehaviour
{
	public float sliderValue = 1;
	public GameObject eventReceiver;
	public string functionName;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
}
