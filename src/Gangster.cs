using UnityEngine;

/// <summary>
/// An enemy, beside GangsterAnimNew: fires at the player every fireInterval seconds while the level
/// runs, reloads after clipShots shots until ReloadComplete, and dies when shot.
/// </summary>
public class Gangster : MonoBehaviour {
	public float fireInterval = 2;
	public int damage = 6;
	public int clipShots = 3;
	private GangsterAnimNew anim;
	private Player player;
	private float fireTime;
	private int shots;
	private bool bReload;
	
	void Start () {
		anim = GetComponent<GangsterAnimNew>();
		player = GameObject.Find("_Player").GetComponent<Player>();
		anim.playAnimByName("idle");
		fireTime = Time.time;
	}
	
	void Update () {
		if (Player.bGameOver || bReload || tag == "GangstersDeath" || Time.time - fireTime < fireInterval)
			return;
		fireTime = Time.time;
		anim.playAnimByName("fire");
		// Defense lowers each shot's damage to at least 1; a squatting player is not hit.
		if (!player.bSquat)
			Player.lifeValue -= Mathf.Max(1, damage - GameData.defensePower);
		Messenger.Broadcast("updatePlayData");
		if (++shots >= clipShots) {
			bReload = true;
			anim.playAnimByName("reload");
		}
	}
	
	// Sent by GangsterAnimNew when the reload clip ends.
	void ReloadComplete () {
		shots = 0;
		bReload = false;
		fireTime = Time.time;
	}
	
	public void Die () {
		tag = "GangstersDeath";
		collider.enabled = false;
		anim.playAnimByName("die");
	}
}
