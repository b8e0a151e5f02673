/*
 * In-game HUD controller that reacts to the Messenger events "ShowPlay", "updatePlayData" and
 * "ResponsePlayBtn". Update runs only in the GAMEPLAY state. It swaps the FOV slider and the
 * switch/back buttons as the sight state changes, and it flashes icons whose stock has run out.
 * Button presses set static Player flags, call Player methods, spend coins through ClickBuy, or
 * broadcast weapon switches. Any change to stored data is followed by updatePlayData, which
 * refreshes every label from GameData and Player.
 */
using UnityEngine; 
	
public class PlaySniperNew : MonoBehaviour { 
	public GameObject playObj;
	public UISlider cameraFovS;
	private float preCameraFovSV;
	public GameObject backObj;
	public GameObject switchObj;
	public GameObject hideObj;
	public GameObject nohideObj;
	public UILabel gunClip;
	public UILabel medicalCount;
	public UILabel coinsCount;
	public UISlider bloodValue;
	public UILabel bloodV;
	public UILabel gCount;
	/// <summary>
	/// Found lazily by the object name "_Player" the first time a button needs it, then cached.
	/// </summary>
	private Player playerScript;
	
	public UISlicedSprite medicalSS;
	public UISlicedSprite clipSS;
	public UISlicedSprite gSS;
	
	/// <summary>
	/// These are the per-sprite flash timers passed by ref to SSColor. clipTimeS is shared by
	/// clipSS and gSS, since only one of them flashes for the current gun.
	/// </summary>
	private float medicalTimeS, clipTimeS;
	/// <summary>
	/// Time of the last accepted SwitchBtn press, used for the one-second throttle.
	/// </summary>
	private float switchWTime;
	
	public UILabel level;
	public UILabel kills;
	
	void Start () {
		Messenger.AddListener("ShowPlay", ShowPlay);
		Messenger.AddListener("updatePlayData", updatePlayData);
		Messenger<string>.AddListener("ResponsePlayBtn", ResponsePlayBtn);
		preCameraFovSV = cameraFovS.sliderValue;
		// Maps the slider's 0..1 range linearly onto fovmin..fovmax, so a slider value of 0.5
		// gives their midpoint.
		GameData.fov = cameraFovS.sliderValue * (GameData.fovmax - GameData.fovmin) + GameData.fovmin;
	}
	
	void Update () {
		if (GameData.gameState != GameState.GAMEPLAY)
			return;
		
		// The active-state checks make these toggles run only when the sight state actually
		// changes, not on every frame.
		if (Player.bSight && !cameraFovS.gameObject.active) {
			cameraFovS.gameObject.SetActiveRecursively(true);
			switchObj.gameObject.SetActiveRecursively(false);
			backObj.gameObject.SetActiveRecursively(false);
		}
		
		if (!Player.bSight && cameraFovS.gameObject.active) {
			cameraFovS.gameObject.SetActiveRecursively(false);
			switchObj.gameObject.SetActiveRecursively(true);
			backObj.gameObject.SetActiveRecursively(true);
		}
		SSColor(medicalSS, GameData.medicalCount, ref medicalTimeS);
		// Gun 7 flashes gSS and every other gun flashes clipSS, both driven by the current gun's
		// clip count.
		if (GameData.curSelectedGun == 7)
			SSColor(gSS, GameData.gunsBulletsClip[GameData.curSelectedGun], ref clipTimeS);
		else
			SSColor(clipSS, GameData.gunsBulletsClip[GameData.curSelectedGun], ref clipTimeS);
	}
	
	/// <summary>
	/// Toggles the sprite between white and red every 0.5 s while count is zero or below. Once
	/// count is positive it resets to white, but only after at least one flash has happened (timeS
	/// nonzero); timeS is that sprite's own timer.
	/// </summary>
	public void SSColor(UISlicedSprite ss, int count, ref float timeS) {
		if (count <= 0) {
			if (Time.time - timeS > 0.5f) {
				timeS = Time.time;
				if (ss.color == Color.white)
					ss.color = Color.red;
				else
					ss.color = Color.white;
			}
		} else {
			if (timeS != 0)
				ss.color = Color.white;
		}
	}
	
	public void ResponsePlayBtn(string btnname) {
		if ("FireBtn".Equals(btnname)) {
			Player.bPressedFireBtn = true;
		} else if ("ReloadBtn".Equals(btnname)) {
			Player.bPressedReloadBtn = true;
		} else if ("SlightBtn".Equals(btnname)) {
			Player.bPressedSightBtn = true;
			// Applies only to guns 0-4. While sighted, the hide or nohide group is shown according
			// to the player's squat state; otherwise both groups are hidden.
			if (GameData.curSelectedGun <= 4) {
				if (Player.bSight) {
					if (!playerScript)
						playerScript = GameObject.Find("_Player").GetComponent<Player>();
					if (playerScript.bSquat) {
						hideObj.SetActiveRecursively(true);
						nohideObj.SetActiveRecursively(false);
					} else {
						hideObj.SetActiveRecursively(false);
						nohideObj.SetActiveRecursively(true);
					} 
				} else {
					hideObj.SetActiveRecursively (false);
					nohideObj.SetActiveRecursively(false);
				}
			}
		} else if ("BackBtn".Equals(btnname)) {
			// Removes every living and dead gangster object, hides the play UI and returns to the
			// level screen through ShowStore(GAMELEVEL).
			Ads.ads.displayAdmob();
			GameData.saveGunBullets();
			
			GameObject[] os = GameObject.FindGameObjectsWithTag("GangstersDeath");
			foreach (GameObject g in os)
				Destroy(g.gameObject);

			os = GameObject.FindGameObjectsWithTag("Gangsters");
			foreach (GameObject g in os)
				Destroy(g.gameObject);
			
			GameData.saveGunBullets();
			
			playObj.SetActiveRecursively(false);
			Messenger<GameState>.Broadcast("ShowStore", GameState.GAMELEVEL);
			Ads.ads.showAllAds();
		} else if ("HideBtn".Equals(btnname)) {
			hideObj.SetActiveRecursively(false);
			nohideObj.SetActiveRecursively(true);
			if (!playerScript)
				playerScript = GameObject.Find("_Player").GetComponent<Player>();
			if (playerScript)
				playerScript.DoNoHide();
		} else if ("ShootBtn".Equals(btnname)) {
			hideObj.SetActiveRecursively(true);
			nohideObj.SetActiveRecursively(false);
			if (!playerScript)
				playerScript = GameObject.Find("_Player").GetComponent<Player>();
			if (playerScript)
				playerScript.DoHide();
		} else if ("SwitchBtn".Equals(btnname)) {
			// Presses within one second of the last accepted press, or after game over, are
			// ignored. For example, if a press is accepted at 10.0, a press at 10.8 is dropped and
			// one at 11.2 is accepted.
			if (Time.time - switchWTime <= 1 || Player.bGameOver)
				return;
			switchWTime = Time.time;
			
			hideObj.SetActiveRecursively(false);
			nohideObj.SetActiveRecursively(true);
			// Target weapon: guns 0-4 switch to curSelectedJiQiang, 5-6 switch to 8, 8 switches to
			// 7, and anything else (including 7) switches to curSelectedAwp.
			if (GameData.curSelectedGun <= 4) {
				Messenger<int>.Broadcast("switchWeapon", GameData.curSelectedJiQiang);
			} else if (GameData.curSelectedGun >= 5 && GameData.curSelectedGun <= 6) {
				Messenger<int>.Broadcast("switchWeapon", 8);
			} else if (GameData.curSelectedGun == 8) {
				Messenger<int>.Broadcast("switchWeapon", 7);
			} else {
				Messenger<int>.Broadcast("switchWeapon", GameData.curSelectedAwp);
			}
			
			updatePlayData();			
		} else if ("ClipBtn".Equals(btnname)) {
			// Tries to buy 5 clips at the current gun's price. ClickBuy may return fewer, and
			// whatever it returns is added to the clip count.
			int r = ClickBuy(5, GameData.gunsBulletsPrice[GameData.curSelectedGun]);
			if (r != 0) {
				GameData.saveGunBulletsClip(GameData.curSelectedGun, GameData.gunsBulletsClip[GameData.curSelectedGun] + r);
				updatePlayData();
			}
		} else if ("MedicalBtn".Equals(btnname)) {
			// With stock on hand, one medkit heals 40, capped at 100: for example, 80 becomes 120
			// and is clamped to 100. At full life the method returns before consuming a kit or
			// refreshing the labels. With no stock, it buys up to 5.
			if (GameData.medicalCount > 0) {
				if (Player.lifeValue >= 100)
					return;
				Messenger.Broadcast("DrinkMedkitSound");
				Player.lifeValue += 40;
				if (Player.lifeValue > 100)
					Player.lifeValue = 100;
				GameData.saveMedical(GameData.medicalCount - 1);
			} else {
				int r = ClickBuy(5, GameData.medicalPrice);
				if (r != 0)
					GameData.saveMedical(GameData.medicalCount + r);
			}
			updatePlayData();
		} else if ("GenageBtn".Equals(btnname)) {
			// The first press switches to gun 7; further presses while on gun 7 buy one clip at
			// its price.
			if (GameData.curSelectedGun != 7) {
				Messenger<int>.Broadcast("switchWeapon", 7);
			} else {
				int r = ClickBuy(1, GameData.gunsBulletsPrice[ 7 ]);
				if (r != 0) {
					GameData.saveGunBulletsClip(7, GameData.gunsBulletsClip[ 7 ] + r);
					updatePlayData();
				}
			}
		}
	}
	
	public void updatePlayData() {
		if (GameData.curSelectedGun == 7)
			gunClip.text = string.Empty + 0;
		else
			gunClip.text = string.Empty 
				+ GameData.gunBullets[GameData.curSelectedGun] + "/" 
				+ GameData.gunsBulletsClip[GameData.curSelectedGun];
		medicalCount.text = string.Empty + GameData.medicalCount;
		coinsCount.text = string.Empty + GameData.coinCount;
		// Life 0-100 maps onto the slider's 0-1 range, so 65 gives 0.65.
		bloodValue.sliderValue = Player.lifeValue * 0.01f;
		bloodV.text = string.Empty + Player.lifeValue + "/100";
		// Total for gun 7 = clips × per-clip count + loose bullets; for example, 2 clips of 3 plus
		// 1 loose gives 7.
		gCount.text = string.Empty + (GameData.gunsBulletsClip[7] * GameData.gunsBulletsPerClip[7] + GameData.gunBullets[7]);
		
		level.text = "LV:" + GameData.levelSelected_DefaultMode;
		kills.text = "KILLS:" + GameData.gCountOneLevel_DefaultMode + "/" + GameData.gCountKilled_DefaultMode;
	}
	
	public void ShowPlay() {
		// Persists the current sensitivity value as play begins.
		GameData.saveSensitivityValue(GameData.sensitivityValue);
		GameData.gameState = GameState.GAMEPLAY;
		playObj.SetActiveRecursively(true);
		
		hideObj.SetActiveRecursively (false);
		nohideObj.SetActiveRecursively(true);
	}
	
	public void DoCameraFovS() {
		if (Mathf.Abs(preCameraFovSV - cameraFovS.sliderValue) >= 0.05f) {
			// Only slider moves of at least 0.05 since the last applied value take effect. Then
			// fov = slider × 37 + fovmin, so 0.5 gives fovmin + 18.5, and it is applied to the
			// main camera immediately.
			GameData.fov = cameraFovS.sliderValue * 37 + GameData.fovmin;
			preCameraFovSV = cameraFovS.sliderValue;
			Camera.mainCamera.fov = GameData.fov;
		}
	}
	
	/// <summary>
	/// Buys the full count if it is affordable, otherwise as many as the coins cover by integer
	/// division, otherwise nothing. With price 20 and count 5: 130 coins pays 100 and returns 5; 70
	/// coins pays 60 and returns 3; 10 coins shows noCoins and returns 0.
	/// </summary>
	public int ClickBuy(int count, int price) {
		int p = count * price;
		if (GameData.coinCount >= p) {
			GameData.saveCoinCount(GameData.coinCount - p);
			Messenger<string>.Broadcast("showKillEnemyMsg", "+" + count + "/-" + p + " coins");
			return count;
		} else {
			int ccount = GameData.coinCount / price;
			if (ccount > 0) {
				GameData.saveCoinCount(GameData.coinCount - ccount * price);
				Messenger<string>.Broadcast("showKillEnemyMsg", "+" + ccount + "/-" + ccount * price + " coins");
				return ccount;
			}
		}
		Messenger<string>.Broadcast("showMsg", GameData.noCoins);
		return 0;
	}
}
