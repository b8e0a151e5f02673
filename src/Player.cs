using UnityEngine;

/// <summary>
/// The player on "_Player", which holds the main camera. Turns the view, sights, reloads and fires on
/// the HUD's flags, places each level's gangsters and ends the level once.
/// </summary>
public class Player : MonoBehaviour {
	public static bool bGameOver;
	public static bool bSight;
	public static bool bPressedFireBtn;
	public static bool bPressedReloadBtn;
	public static bool bPressedSightBtn;
	public static int lifeValue = 100;
	public bool bSquat;
	public GameObject gangster;
	public AudioClip medkitSound;
	private float normalFov;
	private float pitch, yaw;
	
	void Start () {
		Messenger.AddListener("startGame", startGame);
		Messenger<int>.AddListener("switchWeapon", switchWeapon);
		Messenger.AddListener("DrinkMedkitSound", DrinkMedkitSound);
		normalFov = Camera.mainCamera.fov;
	}
	
	void Update () {
		if (GameData.gameState != GameState.GAMEPLAY || bGameOver)
			return;
		
		// A drag turns the view; maps without bLookDownMap keep it from going below level.
		yaw += Input.GetAxis("Mouse X") * GameData.sensitivityValue;
		pitch -= Input.GetAxis("Mouse Y") * GameData.sensitivityValue;
		if (pitch > 0 && !GameData.bLookDownMap)
			pitch = 0;
		transform.eulerAngles = new Vector3(pitch, yaw, 0);
		
		if (bPressedSightBtn) {
			bPressedSightBtn = false;
			bSight = !bSight;
		}
		Camera.mainCamera.fov = bSight ? GameData.fov : normalFov;
		
		int gun = GameData.curSelectedGun;
		if (bPressedReloadBtn) {
			bPressedReloadBtn = false;
			if (GameData.gunsBulletsClip[gun] > 0) {
				GameData.saveGunBulletsClip(gun, GameData.gunsBulletsClip[gun] - 1);
				GameData.gunBullets[gun] = GameData.gunsBulletsPerClip[gun];
				Messenger.Broadcast("updatePlayData");
			}
		}
		
		if (bPressedFireBtn) {
			bPressedFireBtn = false;
			if (GameData.gunBullets[gun] > 0) {
				GameData.gunBullets[gun]--;
				GameData.shootCount++;
				RaycastHit hit;
				if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit) && hit.collider.tag == "Gangsters") {
					GameData.shoothited++;
					GameData.kills++;
					GameData.gCountKilled_DefaultMode++;
					// The upper part of the collider is the head.
					if (hit.point.y > hit.collider.transform.position.y + hit.collider.radius * 0.5f)
						GameData.headshots++;
					hit.collider.GetComponent<Gangster>().Die();
					GameData.saveCoinCount(GameData.coinCount + 5);
					Messenger<string>.Broadcast("showKillEnemyMsg", "KILL +5 coins");
				}
				Messenger.Broadcast("updatePlayData");
			}
		}
		
		if (GameData.gCountKilled_DefaultMode >= GameData.gCountOneLevel_DefaultMode) {
			bGameOver = true;
			Messenger<bool>.Broadcast("showGameOver", true);
		} else if (lifeValue <= 0) {
			bGameOver = true;
			Messenger<bool>.Broadcast("showGameOver", false);
		}
	}
	
	/// <summary>
	/// Clears the last level and places this one's gangsters in a fan 30 ahead: 3, and one more every
	/// third level.
	/// </summary>
	public void startGame() {
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("Gangsters"))
			Destroy(g);
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("GangstersDeath"))
			Destroy(g);
		pitch = yaw = 0;
		transform.eulerAngles = Vector3.zero;
		DoNoHide();
		bSight = false;
		bGameOver = false;
		lifeValue = 100;
		GameData.kills = GameData.headshots = GameData.shootCount = GameData.shoothited = GameData.gCountKilled_DefaultMode = 0;
		GameData.gCountOneLevel_DefaultMode = 3 + (GameData.levelSelected_DefaultMode - 1) / 3;
		for (int i = 0; i < GameData.gCountOneLevel_DefaultMode; i++) {
			float angle = (i - (GameData.gCountOneLevel_DefaultMode - 1) * 0.5f) * 12 * Mathf.Deg2Rad;
			GameObject g = Instantiate(gangster) as GameObject;
			g.transform.position = transform.position + new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle)) * 30;
		}
	}
	
	public void switchWeapon(int gun) {
		GameData.curSelectedGun = gun;
		Messenger.Broadcast("updatePlayData");
	}
	
	public void DrinkMedkitSound() {
		audio.PlayOneShot(medkitSound);
	}
	
	// Squats behind cover, where the gangsters' shots miss.
	public void DoHide() {
		bSquat = true;
	}
	
	public void DoNoHide() {
		bSquat = false;
	}
}
