/*
 * Plays this object's animation clips by name: clips whose names start with "die" or contain
 * "reload" play once, and all others loop. Update sends "ReloadComplete" when a reload clip stops,
 * stops all animation once Player.bGameOver is set, and keeps re-issuing a looping clip's
 * cross-fade until it is seen playing.
 */
using UnityEngine; 
	
public class GangsterAnimNew : MonoBehaviour { 
	private string preAnimName;
	private bool bReload;
	private bool bStartingLoop;
	// Use this for initialization
	void Start () {
		animation.Stop();
		animation.wrapMode = WrapMode.Loop;
	}
	
	void Update () {
			if (bReload && !animation.isPlaying) {
				SendMessage("ReloadComplete");
				bReload = false;
			}

			if (Player.bGameOver) {
				animation.Stop();
				return;
			}
			if (bStartingLoop) {
				if (!animation.isPlaying) {
					animation.CrossFade(preAnimName);
				} else {
					bStartingLoop = false;
				}
			}
	}
	
	public void playAnimByName(string animName) {
		preAnimName = animName;
		
		if (animName.StartsWith("die") || animName.Contains("reload")) {
			animation[animName].wrapMode = WrapMode.Once;
			animation.CrossFade(animName);
			
			if (animName.Contains("reload")) {
				bReload = true;
			}
			
			bStartingLoop = false;
			
			return;
		}
		
		animation.CrossFade(animName);
		bStartingLoop = true;
	}
}
