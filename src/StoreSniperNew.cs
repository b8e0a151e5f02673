/*
 * Drives the store menus. ShowStore, reached through the "ShowStore" message or called internally,
 * sets GameData.gameState. For each named state it shows storeObj plus one panel, and any other
 * state hides them all. ResponseStoreBtn first handles navigation and global buttons whatever the
 * state, then passes the rest to the current screen's handler: map choice and unlock, free-coins
 * offer, defense upgrade, or leaderboards. PlayBtn builds the chosen map with CreateMap and hands
 * control to the play HUD through broadcasts. OnSensitivity turns the settings slider into
 * GameData.sensitivityValue.
 */
using UnityEngine; 
	
public class StoreSniperNew : MonoBehaviour {
	public GameObject storeObj;
	public GameObject levelObj;
	public GameObject weaponObj;
	public GameObject settingObj;
	public GameObject shopObj;
	public GameObject rankObj;
	public GameObject mapSelected;
	public UISlider sensitivity;
	public UILabel sensitivityLabel;
	public Light dLight;
	public UIInput defenseCount;
	public UILabel defense;
	public UILabel needCoins;
	public Material map1Skybox;
	public Material map23Skybox;
	
	public UILabel coins;
	
	public GameObject unlock1;
	public GameObject unlock2;
	
	public UILabel rank1;
	public UILabel rank2;
	public UILabel rank3;
	public UILabel rank4;
	
	// Use this for initialization
	void Start () {
		Messenger<GameState>.AddListener("ShowStore", ShowStore);
		Messenger<string>.AddListener("ResponseStoreBtn", ResponseStoreBtn);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowStore(GameState gameState) {
		switch (gameState) {
		case GameState.GAMELEVEL:
			GameData.gameState = GameState.GAMELEVEL;
			storeObj.SetActiveRecursively(true);
			levelObj.SetActiveRecursively(true);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(false);
			rankObj.SetActive (false);
			
			// These lines only ever hide the lock markers, so a marker for a bought map never
			// reappears.
			if (GameData.mapBActivate[1])
				unlock1.SetActiveRecursively(false);
			if (GameData.mapBActivate[2])
				unlock2.SetActiveRecursively(false);
			
			Messenger.Broadcast("showLevels");
			Messenger.Broadcast("updateStoreData");
			break;
		case GameState.GAMESHOP:
			GameData.gameState = GameState.GAMESHOP;
			storeObj.SetActiveRecursively(true);
			levelObj.SetActiveRecursively(false);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(true);
			rankObj.SetActive (false);
			break;
		case GameState.GAMESETTING:
			GameData.gameState = GameState.GAMESETTING;
			storeObj.SetActiveRecursively(true);
			levelObj.SetActiveRecursively(false);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(true);
			shopObj.SetActiveRecursively(false);
			rankObj.SetActive (false);
			defense.text = "Defense:" + GameData.defensePower;
			break;
		case GameState.GAMESWITCHWEAPONS:
			GameData.gameState = GameState.GAMESWITCHWEAPONS;
			storeObj.SetActiveRecursively(true);
			levelObj.SetActiveRecursively(false);
			weaponObj.SetActiveRecursively(true);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(false);
			rankObj.SetActive (false);
			Messenger.Broadcast("ShowWeapons");
			Messenger.Broadcast("ShowWeapon");
			break;
		case GameState.GAMERANK:
			GameData.gameState = GameState.GAMERANK;
			storeObj.SetActiveRecursively(true);
			levelObj.SetActiveRecursively(false);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(false);
			rankObj.SetActive (true);
			
			// Label order follows the map buttons: rank1 shows MAP3 because Map1Btn selects curMap
			// 3, and rank3 shows MAP1 for the same reason.
			rank1.text = "LEVEL:" + GameData.level_DefaultMode_MAP3;
			rank2.text = "LEVEL:" + GameData.level_DefaultMode_MAP2;
			rank3.text = "LEVEL:" + GameData.level_DefaultMode_MAP1;
			rank4.text = "LEVEL:" + GameData.level_DefaultMode_MAP4;
				
			break;
		default:
			storeObj.SetActiveRecursively(false);
			levelObj.SetActiveRecursively(false);
			weaponObj.SetActiveRecursively(false);
			settingObj.SetActiveRecursively(false);
			shopObj.SetActiveRecursively(false);
			rankObj.SetActive (false);
			break;
		}
	}
	
	public void ResponseStoreBtn(string btnname) {
		// Navigation buttons return before reaching the state-specific handling below.
		if ("LlBtn".Equals(btnname)) {
			ShowStore(GameState.GAMELEVEL);
			return;
		} else if ("CoinsBtn".Equals(btnname)) {
			ShowStore(GameState.GAMESHOP);
			return;
		} else if ("RankBtn".Equals(btnname)) {
			ShowStore(GameState.GAMERANK);
			return;
		} else if ("SettingsBtn".Equals(btnname)) {
			ShowStore(GameState.GAMESETTING);
			// Inverse of OnSensitivity: the 0.03 offset is removed and the value rounded to
			// hundredths. For example, 0.53 gives a slider value of 0.5.
			float fss = Mathf.Round((GameData.sensitivityValue - 0.03f) * 100) * 0.01f;
			sensitivity.sliderValue = fss;
			return;
		} else if ("WeaponsBtn".Equals(btnname)) {
			ShowStore(GameState.GAMESWITCHWEAPONS);
			return;
		}
		 
		if ("PlayBtn".Equals(btnname)) {
			// curMap is 1-based while maps is 0-based, so curMap 3 builds maps[2]. GAMEPLAY has no
			// case in ShowStore, which therefore only hides the store panels; that is why
			// gameState is set on the line before.
			CreateMap(GameData.curMap - 1);
			GameData.gameState = GameState.GAMEPLAY;
			ShowStore(GameState.GAMEPLAY);
			Messenger.Broadcast("ShowPlay");
			Messenger.Broadcast("startGame");
			Messenger.Broadcast("updatePlayData");
			Ads.ads.hideAdmob();
			return;
		} else if ("BackBtn".Equals(btnname)) {
			Messenger.Broadcast("ShowMenu");
			// GAMEMENU falls to ShowStore's default branch, which hides every panel and leaves
			// gameState unchanged.
			ShowStore(GameState.GAMEMENU);
			Ads.ads.showAllAds();
			return;
		} else if ("Game1".Equals(btnname)) {
			// Opens a download page for a fixed package id through the Android bridge.
			U3dCallAndroid.OpenDownload("com.ralverex.ds");
			return;
		}
		
		// The remaining buttons are interpreted by whichever screen is currently showing.
		switch (GameData.gameState) {
		case GameState.GAMELEVEL:
			// Button-to-map mapping: Map1Btn selects curMap 3 and marker slot 0, Map2Btn selects 2
			// and slot 1, Map3Btn selects 1 and slot 2, and Map4Btn selects 4 and slot 3. Only
			// Map2Btn and Map3Btn require an unlock.
			if ("Map1Btn".Equals(btnname)) {
				GameData.curMap = 3;
				GameData.level_DefaultMode_CurMap = GameData.level_DefaultMode_MAP3;
				GameData.gameState = GameState.GAMELEVEL;
				Messenger.Broadcast("showLevels");
				
				MapSelected(0);
			} else if ("Map2Btn".Equals(btnname)) {
				// The map price is charged once and the unlock is persisted. If coins are short,
				// the early return leaves the previous map selected.
				if (!GameData.mapBActivate[1]) {
					if (GameData.coinCount >= GameData.mapPrice[1]) {
						GameData.saveCoinCount(GameData.coinCount - GameData.mapPrice[1]);
						// The "$" in unlockSuccess is replaced with the price paid.
						Messenger<string>.Broadcast("showMsg", GameData.unlockSuccess.Replace("$", "" + GameData.mapPrice[1]));
						unlock1.SetActiveRecursively(false);
						GameData.saveMapBActivate(1, true);
					} else {
						Messenger<string>.Broadcast("showMsg", GameData.noCoins);
						return;
					}
				}
				
				GameData.curMap = 2;
				GameData.level_DefaultMode_CurMap = GameData.level_DefaultMode_MAP2;
				GameData.gameState = GameState.GAMELEVEL;
				Messenger.Broadcast("showLevels");
				MapSelected(1);
			} else if ("Map3Btn".Equals(btnname)) {
				if (!GameData.mapBActivate[2]) {
					if (GameData.coinCount >= GameData.mapPrice[2]) {
						GameData.saveCoinCount(GameData.coinCount - GameData.mapPrice[2]);
						Messenger<string>.Broadcast("showMsg", GameData.unlockSuccess.Replace("$", "" + GameData.mapPrice[2]));
						unlock2.SetActiveRecursively(false);
						GameData.saveMapBActivate(2, true);
					} else {
						Messenger<string>.Broadcast("showMsg", GameData.noCoins);
						return;
					}
				}
				
				GameData.curMap = 1;
				GameData.level_DefaultMode_CurMap = GameData.level_DefaultMode_MAP1;
				GameData.gameState = GameState.GAMELEVEL;
				Messenger.Broadcast("showLevels");
				
				MapSelected(2);
			} else if ("Map4Btn".Equals(btnname)) {
				GameData.curMap = 4;
				GameData.level_DefaultMode_CurMap = GameData.level_DefaultMode_MAP4;
				GameData.gameState = GameState.GAMELEVEL;
				Messenger.Broadcast("showLevels");
				
				MapSelected(3);
			}
			break;
		case GameState.GAMESHOP:
			if ("FreeCoinsBtn".Equals(btnname)) {
				TapjoyAds.tapJoyAds.ShowOffer();
			}
			break;
		case GameState.GAMESETTING:
			if ("Upgrade".Equals(btnname)) {
				// The quantity comes from the input field's text. Any nonzero result is added to
				// defensePower, and ShowStore redraws the defense label. needCoins and coins are
				// refreshed whether or not the purchase succeeded.
				int r = GameData.Buy(defenseCount.label.text, 1);
				if (r != 0) {
					GameData.saveDefensePower(GameData.defensePower + r);
					ShowStore(GameState.GAMESETTING);
				} 
				needCoins.text = "$" + defenseCount.label.text;
				coins.text = "" + GameData.coinCount;
			}
			break;
		case GameState.GAMERANK:
			if ("RankBtn1".Equals (btnname)) {
				U3dCallAndroid.ShowLeaderboardsRequested (GameData.level_DefaultMode_MAP3, 1);
			} else if ("RankBtn2".Equals (btnname)) {
				U3dCallAndroid.ShowLeaderboardsRequested (GameData.level_DefaultMode_MAP2, 2);
			} else if ("RankBtn3".Equals (btnname)) {
				U3dCallAndroid.ShowLeaderboardsRequested (GameData.level_DefaultMode_MAP1, 3);
			} else if ("RankBtn4".Equals (btnname)) {
				U3dCallAndroid.ShowLeaderboardsRequested (GameData.level_DefaultMode_MAP4, 4);
			} else if ("CJBtn".Equals (btnname)) {
				// Takes the highest level across the four maps; for levels 3, 7, 5 and 2 it passes
				// 7.
				int r1 = GameData.level_DefaultMode_MAP1 > GameData.level_DefaultMode_MAP2 ? GameData.level_DefaultMode_MAP1 : GameData.level_DefaultMode_MAP2;
				r1 = r1 > GameData.level_DefaultMode_MAP3 ? r1 : GameData.level_DefaultMode_MAP3;
				r1 = r1 > GameData.level_DefaultMode_MAP4 ? r1 : GameData.level_DefaultMode_MAP4;
				U3dCallAndroid.ShowAchievementsRequested (r1);
			}
			break;
		}
	}
	
	public void MapSelected(int i) {
		// Moves the highlight onto the mapss sprite for slot i (0-3).
		mapSelected.transform.position = mapss[i].gameObject.transform.position;
	}
	
	/// <summary>
	/// Destroys every MAP-tagged object first so that only the new map exists, then static-batches
	/// the instance. Index 2 and 3 turn bLookDownMap off. Index 0 gets the dimmer 0.3 light and
	/// map1Skybox; every other index gets 0.5 and map23Skybox.
	/// </summary>
	private void CreateMap(int index) {
		GameObject[] os = GameObject.FindGameObjectsWithTag("MAP");
		foreach (GameObject g in os)
			DestroyObject(g.gameObject);
		GameObject gm = Instantiate(maps[index]) as GameObject;
		StaticBatchingUtility.Combine(gm);
		
		if (index == 2 || index == 3) {
			GameData.bLookDownMap = false;
		} else {
			GameData.bLookDownMap = true;
		}
		
		if (index == 0)
			dLight.intensity = 0.3f; 
		else
			dLight.intensity = 0.5f; 
		
		if (index == 0)
			RenderSettings.skybox = map1Skybox; 
		else
			RenderSettings.skybox = map23Skybox; 
		
	}
	
	/// <summary>
	/// mapss is indexed by marker slot 0-3; maps is indexed by curMap − 1.
	/// </summary>
	public UISlicedSprite[] mapss;
	public GameObject[] maps;
	public void OnSensitivity() {
		// The slider value is truncated to hundredths and offset by 0.03, giving a range of
		// 0.03-1.03. For example, 0.567 becomes 56, and 0.03 + 0.56 = 0.59.
		GameData.sensitivityValue = 0.03f + ((int)(sensitivity.sliderValue * 100)) * 0.01f;
		sensitivityLabel.text = "Adjust Sensitivity:" + GameData.sensitivityValue;
	}
}
