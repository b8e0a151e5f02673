using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The example that plays Unity's part: builds the scene, then takes one typed command a line, runs a
/// frame of 0.1 s after it and prints the screen. It ends with its input or when Exit quits.
/// </summary>
public static class Program {
	public const float FrameSeconds = 0.1f;
	
	public static void Main() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Scene.Build();
		Engine.RunFrame(FrameSeconds);
		Console.WriteLine(Screen());
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			if (Command(line))
				Console.WriteLine(Screen());
		}
	}
	
	/// <summary>
	/// Carries out one typed command and runs its frames; false for a line that is no command.
	/// </summary>
	public static bool Command(string line) {
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float a = 0, b = 0;
		if (w.Length == 3 && w[0] == "click") {
			Scene.gui.SendMessage(w[1], w[2]);
		} else if (w.Length == 3 && w[0] == "slider" && GameObject.Find(w[1]) && GameObject.Find(w[1]).GetComponent<UISlider>() && float.TryParse(w[2], out a)) {
			UISlider slider = GameObject.Find(w[1]).GetComponent<UISlider>();
			slider.sliderValue = a;
			slider.eventReceiver.SendMessage(slider.functionName);
		} else if (w.Length > 0 && w[0] == "type") {
			foreach (GameObject go in Engine.Objects)
				if (go.GetComponent<UIInput>())
					go.GetComponent<UIInput>().label.text = line.Trim().Substring(4).Trim();
		} else if (w.Length == 2 && w[0] == "key" && w[1] == "escape") {
			Engine.SetInput(true, 0, 0);
		} else if (w.Length == 3 && w[0] == "drag" && float.TryParse(w[1], out a) && float.TryParse(w[2], out b)) {
			Engine.SetInput(false, a, b);
		} else if (w.Length == 2 && w[0] == "wait" && float.TryParse(w[1], out a)) {
			for (float end = Time.time + a - FrameSeconds; Time.time < end - 0.001f; )
				Engine.RunFrame(FrameSeconds);
		} else {
			Console.WriteLine("not a command: " + line);
			return false;
		}
		Engine.RunFrame(FrameSeconds);
		return true;
	}
	
	/// <summary>
	/// The active panels with their visible labels (name=text), sliders (name=value), sprites
	/// (name=sprite, (red) while flashing) and bare objects; numbered objects of one name are listed together. While playing,
	/// the view and each live gangster's direction from it.
	/// </summary>
	public static string Screen() {
		StringBuilder s = new StringBuilder("t=" + Time.time.ToString("0.0"));
		foreach (GameObject go in Engine.Objects)
			if (go.transform.parent == null && (go.name.EndsWith("Obj") || go.GetComponent<UIWidget>()))
				Show(go.transform, s);
		GameObject player = GameObject.Find("_Player");
		if (GameData.gameState == GameState.GAMEPLAY && player) {
			Vector3 view = player.transform.eulerAngles;
			s.Append("\nview: right=" + view.y.ToString("0.0") + " up=" + (0 - view.x).ToString("0.0") + " fov=" + Camera.mainCamera.fov.ToString("0.0") + " gangsters right,up:");
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("Gangsters")) {
				Vector3 to = g.transform.position - player.transform.position;
				float right = Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg - view.y;
				float up = Mathf.Atan2(to.y, Mathf.Sqrt(to.x * to.x + to.z * to.z)) * Mathf.Rad2Deg + view.x;
				s.Append(" " + right.ToString("0.0") + "," + up.ToString("0.0"));
			}
		}
		return s.ToString();
	}
	
	static string last;
	
	static void Show(Transform t, StringBuilder s) {
		GameObject go = t.gameObject;
		if (!go.activeInHierarchy)
			return;
		if ((go.name.EndsWith("Obj") && t.childCount > 0) || t.parent == null) {
			s.Append("\n" + go.name + ":");
			last = null;
		}
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		UISlider slider = go.GetComponent<UISlider>();
		string number = go.name.Substring(go.name.TrimEnd("0123456789".ToCharArray()).Length);
		string value = null;
		if (label)
			value = label.text;
		else if (slider)
			value = slider.sliderValue.ToString("0.00");
		else if (sprite && (sprite.sprite != null || sprite.color == Color.red))
			value = (sprite.sprite != null ? sprite.sprite.name : "") + (sprite.color == Color.red ? "(red)" : "");
		else if (t.childCount == 0 && t.parent != null && !go.GetComponent<UIWidget>())
			value = number != "" ? number : t.position.x != 0 ? "@" + t.position.x : "";
		if (value != null) {
			string name = go.name.Substring(0, go.name.Length - number.Length);
			if (name == last && value != "")
				s.Append("," + value);
			else
				s.Append(" " + name + (value != "" ? "=" + value : ""));
			last = name;
		}
		for (int i = 0; i < t.childCount; i++)
			Show(t.GetChild(i), s);
	}
}
