using UnityEngine;

/// <summary>
/// Shows "showMsg" and "showKillEnemyMsg" texts on its label, hidden again 2 s later.
/// </summary>
public class MsgSniper : MonoBehaviour {
	public UILabel msg;
	
	void Start () {
		Messenger<string>.AddListener("showMsg", showMsg);
		Messenger<string>.AddListener("showKillEnemyMsg", showMsg);
		msg.gameObject.SetActive(false);
	}
	
	public void showMsg(string text) {
		msg.text = text;
		msg.gameObject.SetActive(true);
		CancelInvoke("HideMsg");
		Invoke("HideMsg", 2);
	}
	
	public void HideMsg() {
		msg.gameObject.SetActive(false);
	}
}
