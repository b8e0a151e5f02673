/*
 * Drives the game end to end under xUnit. Each test first calls Start, which resets PlayerPrefs,
 * GameData's statics and the scene, then feeds typed commands (click, drag, key, slider, type,
 * wait) through Program.Command, as a player session would. It then checks three things: the game
 * state, the text Program.Screen renders for what is shown, and the lines the stubbed phone
 * services and audio print to the captured console. A test calls Start again whenever it needs a
 * fresh session. The last test loads a second copy of the game assembly to check what a new start
 * reads back from the saved prefs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;
using Xunit;

// The tests share the engine, the Messenger and GameData's statics: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, then the rules they rest on; each starts from a new scene
/// and drives it with the example's typed commands.
/// </summary>
public class JobTests {
	/// <summary>
	/// Console output captured since the latest Start, including its first frame. Each Start
	/// replaces it with a new writer, and Job16 clears it mid-test to keep only the board calls.
	/// </summary>
	StringWriter printed;
	// GameData as a new player has it, put back before each test.
	static Dictionary<FieldInfo, object> newPlayer = new Dictionary<FieldInfo, object>();
	
	/// <summary>
	/// Reads every public field of GameData as a static before any test changes it. Arrays are
	/// cloned, so a later write such as mapBActivate[2] = true never reaches the snapshot.
	/// </summary>
	static JobTests() {
		foreach (FieldInfo f in typeof(GameData).GetFields())
			newPlayer[f] = f.GetValue(null) is Array ? ((Array)f.GetValue(null)).Clone() : f.GetValue(null);
	}
	
	/// <summary>
	/// Order matters here. Prefs are wiped and GameData restored before Scene.Build, so the scene
	/// is built from a new player's values. Output is redirected only after building, and one frame
	/// then runs so the menu is live before the first command.
	/// </summary>
	void Start() {
		PlayerPrefs.DeleteAll();
		foreach (KeyValuePair<FieldInfo, object> f in newPlayer)
			f.Key.SetValue(null, f.Value is Array ? ((Array)f.Value).Clone() : f.Value);
		// These Player flags are not GameData fields, so the loop above misses them; a button left
		// pressed by an earlier test is cleared here.
		Player.bPressedFireBtn = Player.bPressedReloadBtn = Player.bPressedSightBtn = false;
		Scene.Build();
		Console.SetOut(printed = new StringWriter());
		Engine.RunFrame(Program.FrameSeconds);
	}
	
	/// <summary>
	/// Runs the commands in order and fails at the first one Program.Command rejects, using that
	/// command as the failure message.
	/// </summary>
	void Do(params string[] commands) {
		foreach (string command in commands)
			Assert.True(Program.Command(command), command);
	}
	
	void Play() {
		// Opens the level screen from the menu, then starts the selected map's current level from
		// it.
		Do("click MenuBtnResponse PlayBtn", "click ResponseStoreBtn PlayBtn");
	}
	
	// Ends the level in a fail, which opens the result screen.
	void Fail() {
		// Zero life ends nothing by itself; the short wait lets the game's next frame notice it
		// and open the result screen.
		Player.lifeValue = 0;
		Do("wait 0.1");
	}
	
	// The result's shop opens the weapons or the settings page, at random.
	static void AssertShopOpened() {
		// Accepts whichever page GameState says was chosen, so the test passes for both outcomes
		// of the random pick.
		Assert.True(GameData.gameState == GameState.GAMESWITCHWEAPONS ? Shown("weaponObj") : Shown("settingObj"));
	}
	
	// Turns to the gangsters 12 degrees left, ahead (first) and right (at its head), and fires at each.
	void KillAll() {
		// Degrees turned are drag times the starting sensitivity 0.53: 22.64 × 0.53 = 12 to the
		// left, then 45.28 × 0.53 = 24 to the right. The 2.5 upward aims at the head, which is why
		// Job11 counts one head shot.
		Do("click ResponsePlayBtn FireBtn", "drag -22.64 0", "click ResponsePlayBtn FireBtn", "drag 45.28 2.5", "click ResponsePlayBtn FireBtn");
	}
	
	/// <summary>
	/// Renders the screen anew on each read, so text read before a command is stale after it.
	/// </summary>
	static string Screen { get { return Program.Screen(); } }
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	static T Gui<T>() where T : Component { return Scene.gui.GetComponent<T>(); }
	
	[Fact]
	public void Job1_MenuStartsAloneAndOpensLevelsShopAndSettings() {
		Start();
		// The rendered text begins with the clock, then lists each shown panel with its fields;
		// here only the menu, with none.
		Assert.Equal("t=0.1\nmenuObj:", Screen);
		Do("click MenuBtnResponse PlayBtn");
		Assert.Equal(GameState.GAMELEVEL, GameData.gameState);
		Assert.False(Shown("menuObj"));
		Assert.True(Shown("levelObj"));
		// Each button is tried from a fresh Start, so no click ever runs from the screen an
		// earlier click opened.
		Start();
		Do("click MenuBtnResponse ShopBtn");
		Assert.True(Shown("shopObj"));
		Assert.False(Shown("levelObj"));
		Start();
		Do("click MenuBtnResponse SettingBtn");
		Assert.True(Shown("settingObj"));
		Assert.Equal(GameState.GAMESETTING, GameData.gameState);
	}
	
	[Fact]
	public void Job2_MenuLinksReachTheAndroidBridge() {
		Start();
		// MAP4 is given the highest level so the achievements call shows which value it passes:
		// 40, not 12 or 30.
		GameData.level_DefaultMode_MAP1 = 12;
		GameData.level_DefaultMode_MAP2 = 30;
		GameData.level_DefaultMode_MAP4 = 40;
		Do("click MenuBtnResponse ShareBtn", "click MenuBtnResponse RateBtn", "click MenuBtnResponse MoreBtn",
		   "click MenuBtnResponse GunShootBtn", "click MenuBtnResponse SniperTpBtn", "click MenuBtnResponse CJBtn");
		Assert.Equal("U3dCallAndroid.ShareOther\nU3dCallAndroid.rateGame\nU3dCallAndroid.ShowMoreGames\n"
			+ "U3dCallAndroid.OpenDownload com.gs.gunshoot\nU3dCallAndroid.OpenDownload com.ixdanex.snipertp\n"
			+ "U3dCallAndroid.ShowAchievementsRequested 40\n", printed.ToString());
	}
	
	[Fact]
	public void Job3_ExitDialogOpensClosesLinksAndQuits() {
		Start();
		Do("click MenuBtnResponse ExitBtn");
		Assert.True(Shown("exitSniperObj"));
		// The ads come between 0.3 s and 0.5 s after the exit dialog opens: no call at 0.3, the
		// call by 0.5.
		Do("wait 0.3");
		Assert.DoesNotContain("showAllAds", printed.ToString());
		Do("wait 0.2");
		Assert.Contains("Ads.showAllAds", printed.ToString());
		Do("click ExitBtnResponse Close");
		Assert.False(Shown("exitSniperObj"));
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
		// Escape from the menu reopens the dialog. Rate and the two game links each print one
		// bridge call, and the dialog stays open.
		Do("key escape", "click ExitBtnResponse Rate", "click ExitBtnResponse Game1", "click ExitBtnResponse Game2");
		Assert.True(Shown("exitSniperObj"));
		Assert.EndsWith("U3dCallAndroid.rateGame\nU3dCallAndroid.OpenDownload com.gs.gunshoot\n"
			+ "U3dCallAndroid.OpenDownload com.ixdanex.shootsniper\n", printed.ToString());
		Do("click ExitBtnResponse Exit");
		Assert.True(Application.quit);
	}
	
	[Fact]
	public void Job4_BackKeyActsForEachScreen() {
		// Escape acts by screen: menu to exit dialog, play to the level screen, level screen to
		// menu, rank to menu, and result screen to a shop page.
		Start();
		Do("key escape");
		Assert.Equal(GameState.GAMEEXIT, GameData.gameState);
		Do("click ExitBtnResponse Close");
		Play();
		Do("key escape");
		Assert.Equal(GameState.GAMELEVEL, GameData.gameState);
		Assert.False(Shown("playObj"));
		Do("key escape");
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
		Assert.True(Shown("menuObj"));
		Do("click MenuBtnResponse PlayBtn", "click ResponseStoreBtn RankBtn", "key escape");
		Assert.Equal(GameState.GAMEMENU, GameData.gameState);
		Assert.False(Shown("rankObj"));
		Play();
		Fail();
		Do("key escape");
		AssertShopOpened();
		Assert.False(Shown("gameOverObj"));
	}
	
	[Fact]
	public void Job5_MapsSelectAndSellOnce() {
		Start();
		// Map 4 is already open, so choosing it costs nothing.
		Do("click MenuBtnResponse PlayBtn", "click ResponseStoreBtn Map4Btn");
		Assert.Equal(4, GameData.curMap);
		Assert.Contains("mapSelected=@4", Screen);
		Do("click ResponseStoreBtn Map2Btn");
		Assert.Equal(2, GameData.curMap);
		// 500 starting coins less the 300 price. Clicking Map2 again below charges nothing, since
		// it stays unlocked.
		Assert.Equal(200, GameData.coinCount);
		Assert.Contains("msg=Unlocked for 300 coins!", Screen);
		Do("click ResponseStoreBtn Map1Btn", "click ResponseStoreBtn Map2Btn");
		Assert.Equal(200, GameData.coinCount);
		// With 200 coins Map3 stays locked, and the selection and highlight stay on map 2.
		Do("click ResponseStoreBtn Map3Btn");
		Assert.Equal(2, GameData.curMap);
		Assert.Contains("mapSelected=@2 unlock=2 ", Screen);
		Assert.Contains("msg=Not enough coins!", Screen);
		GameData.coinCount = 1000;
		// With 1000 coins Map3 is bought and chosen. Map1 then moves only the highlight and shows
		// its levels, while curMap stays 3.
		Do("click ResponseStoreBtn Map3Btn", "click ResponseStoreBtn Map1Btn");
		Assert.Equal(3, GameData.curMap);
		Assert.Contains("mapSelected=@1 levels=", Screen);
	}
	
	[Fact]
	public void Job6_LevelPickerOpensReachedLevelsAndPagesWithinThem() {
		Start();
		// MAP3's furthest level is 20, and level 19 holds two stars. The picker opens on the page
		// starting at 19, showing 19, 20 and 21.
		GameData.level_DefaultMode_MAP3 = 20;
		GameData.saveStars(19, 2);
		Do("click MenuBtnResponse PlayBtn");
		Assert.Contains("levels=Level_Box3,Level_Box2,Level_Box1,", Screen);
		Assert.Contains("stars=Level_Star,Level_Star,Level_UnStar levelsNum=19,20,21,", Screen);
		// The third slot on this page is level 21, past the furthest, so the selection falls back
		// on 20.
		Do("click ResponseLevelBtn Level3");
		Assert.Equal(20, GameData.levelSelected_DefaultMode);
		// Level1 selects 19; NextBtn can't page past the furthest level reached, so only the
		// highlight changes.
		Do("click ResponseLevelBtn Level1", "click ResponseLevelBtn NextBtn");
		Assert.Equal(19, GameData.levelSelected_DefaultMode);
		Assert.Contains("levels=Level_Box2,Level_Box3,Level_Box1,", Screen);
		// Two PreBtn presses reach the first page, where each shown level is reached, so no locked
		// box appears.
		Do("click ResponseLevelBtn PreBtn", "click ResponseLevelBtn PreBtn", "click ResponseLevelBtn Level5");
		Assert.Equal(5, GameData.levelSelected_DefaultMode);
		Assert.Contains("levelsNum=1,2,", Screen);
		Assert.DoesNotContain("Level_Box1", Screen);
		// A furthest level on a page's last slot stays on that page.
		Start();
		// 18 is the last slot of the first page, so the picker opens there and not on the page
		// after.
		GameData.level_DefaultMode_MAP3 = 18;
		Do("click MenuBtnResponse PlayBtn");
		Assert.Contains("Level_Box3,Level_Box2 stars=", Screen);
		Assert.Contains("levelsNum=1,2,", Screen);
	}
	
	[Fact]
	public void Job7_PlayBuildsTheMapAndStartsTheLevel() {
		Start();
		// Starting a level resets a kills count left over from before, as KILLS:3/0 and the check
		// below show.
		GameData.kills = 5;
		Play();
		StoreSniperNew store = Gui<StoreSniperNew>();
		Assert.Equal("maps3", GameObject.FindGameObjectsWithTag("MAP")[0].name);
		Assert.False(GameData.bLookDownMap);
		Assert.Equal(0.5f, store.dLight.intensity);
		Assert.Same(store.map23Skybox, RenderSettings.skybox);
		Assert.False(Shown("storeObj"));
		// A fresh level: gun 0 with 5 of 5 loaded, 2 medkits, 500 coins, full life and 3
		// gangsters.
		Assert.Contains("playObj: backObj switchObj nohideObj gunClip=5/5 medicalCount=2 coinsCount=500 bloodValue=1.00 bloodV=100/100 gCount=3 level=LV:1 kills=KILLS:3/0", Screen);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Gangsters").Length);
		Assert.Equal(0, GameData.kills);
		Assert.Contains("Ads.hideAdmob", printed.ToString());
		// Map 3 is unlocked by hand so it can be chosen without coins. Its scene loads maps1 as
		// the only MAP object, with a lower light, the downward view and its own skybox.
		GameData.mapBActivate[2] = true;
		Do("key escape", "click ResponseStoreBtn Map3Btn", "click ResponseStoreBtn PlayBtn");
		Assert.Equal("maps1", GameObject.FindGameObjectsWithTag("MAP")[0].name);
		Assert.Single(GameObject.FindGameObjectsWithTag("MAP"));
		Assert.True(GameData.bLookDownMap);
		Assert.Equal(0.3f, store.dLight.intensity);
		Assert.Same(store.map1Skybox, RenderSettings.skybox);
	}
	
	[Fact]
	public void Job8_HudReachesThePlayerAndShowsItsCounts() {
		Start();
		Play();
		Do("click ResponsePlayBtn FireBtn");
		// The first shot, straight ahead, hits the gangster there. After the reload the HUD shows
		// one of three kills and 505 coins, up from 500.
		Assert.Equal(4, GameData.gunBullets[0]);
		Assert.Equal(1, GameData.shootCount);
		Do("click ResponsePlayBtn ReloadBtn");
		Assert.Contains("gunClip=5/4 medicalCount=2 coinsCount=505 bloodValue=1.00 bloodV=100/100 gCount=3 level=LV:1 kills=KILLS:3/1", Screen);
		// ShootBtn crouches the player and shows the hide panel; HideBtn stands the player back
		// up.
		Do("click ResponsePlayBtn ShootBtn");
		Assert.True(GameObject.Find("_Player").GetComponent<Player>().bSquat);
		Assert.True(Shown("hideObj") && !Shown("nohideObj"));
		Do("click ResponsePlayBtn HideBtn");
		Assert.False(GameObject.Find("_Player").GetComponent<Player>().bSquat);
		// Sighting narrows the view to 45 and hides the switch button; the zoom slider at 0.5 then
		// sets 26.5.
		Do("click ResponsePlayBtn SlightBtn");
		Assert.True(Shown("cameraFovS") && !Shown("switchObj"));
		Assert.Equal(45, Camera.mainCamera.fov);
		Do("slider cameraFovS 0.5");
		Assert.Equal(26.5f, Camera.mainCamera.fov);
		// The medkit icon turns red only while none are left; the next frame after a count change
		// redraws it.
		GameData.medicalCount = 0;
		Do("wait 0.1");
		Assert.Contains("medicalSS=(red)", Screen);
		GameData.medicalCount = 1;
		Do("wait 0.1");
		Assert.DoesNotContain("medicalSS", Screen);
		// A drag turns the view, never below level on this map.
		Do("drag 10 -10");
		// 10 units of drag × 0.53 turn the view 5.3 degrees, and the −10 downward is held at 0.
		Assert.Equal(0, GameObject.Find("_Player").transform.eulerAngles.x);
		Assert.Equal(5.3f, GameObject.Find("_Player").transform.eulerAngles.y, 3);
	}
	
	[Fact]
	public void Job9_HudBuysAndSwitchesGuns() {
		Start();
		Play();
		// Short of five clips at 5, 23 coins buy four.
		GameData.coinCount = 23;
		Do("click ResponsePlayBtn ClipBtn");
		Assert.Equal(9, GameData.gunsBulletsClip[0]);
		Assert.Equal(3, GameData.coinCount);
		// 3 coins buy no clip at all, and the message says so.
		Do("click ResponsePlayBtn ClipBtn");
		Assert.Equal(9, GameData.gunsBulletsClip[0]);
		Assert.Contains("msg=Not enough coins!", Screen);
		GameData.coinCount = 100;
		Player.lifeValue = 75;
		// Holding a medkit, the press uses one and fills life from 75 to 100. Holding none, the
		// press buys two for all 100 coins instead.
		Do("click ResponsePlayBtn MedicalBtn");
		Assert.Equal(100, Player.lifeValue);
		Assert.Equal(1, GameData.medicalCount);
		Assert.Contains("audio: medkit", printed.ToString());
		GameData.medicalCount = 0;
		Do("click ResponsePlayBtn MedicalBtn");
		Assert.Equal(2, GameData.medicalCount);
		Assert.Equal(0, GameData.coinCount);
		GameData.coinCount = 20;
		// With 20 coins, the first GenageBtn switches to gun 7, and the second adds to gun 7's
		// clips and raises the HUD count to 4.
		Do("click ResponsePlayBtn GenageBtn");
		Assert.Equal(7, GameData.curSelectedGun);
		Do("click ResponsePlayBtn GenageBtn");
		Assert.Equal(3, GameData.gunsBulletsClip[7]);
		Assert.Contains("gCount=4", Screen);
		// SwitchBtn cycles 0, 5, 8, 7 when a second has passed since the last switch. A press with
		// no wait leaves gun 7, and so does any press once life is 0.
		foreach (int gun in new int[] { 0, 5, 8, 7 }) {
			Do("wait 1", "click ResponsePlayBtn SwitchBtn");
			Assert.Equal(gun, GameData.curSelectedGun);
		}
		Do("click ResponsePlayBtn SwitchBtn");
		Assert.Equal(7, GameData.curSelectedGun);
		Player.lifeValue = 0;
		Do("wait 1.1", "click ResponsePlayBtn SwitchBtn");
		Assert.Equal(7, GameData.curSelectedGun);
	}
	
	[Fact]
	public void Job10_BackFromPlayClearsTheLevel() {
		Start();
		Play();
		// Leaving mid-level removes living and dead gangsters alike and saves gun 0's rounds to
		// PlayerPrefs: 4 after the one shot. The level screen brings the ads back.
		Do("click ResponsePlayBtn FireBtn", "click ResponsePlayBtn BackBtn");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Gangsters"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("GangstersDeath"));
		Assert.Equal(4, PlayerPrefs.GetInt("gunBullets0", 0));
		Assert.True(Shown("levelObj") && !Shown("playObj"));
		Assert.EndsWith("Ads.displayAdmob\nAds.showAllAds\n", printed.ToString());
	}
	
	[Fact]
	public void Job11_LevelEndsInCompleteOrFail() {
		Start();
		Play();
		KillAll();
		// Three kills over three shots, one a head shot, earn three stars, unlock level 2 of map 3
		// and ask for a rating.
		Assert.Contains("gameOverObj: kills=3 headShots=1 result=MISSION COMPLETE level=LV:1 stars=Level_Star,Level_Star,Level_Star nextLevel", Screen);
		Assert.Equal(3, GameData.getStars(1));
		Assert.Equal(2, GameData.level_DefaultMode_MAP3);
		Assert.EndsWith("Ads.displayAdmob\nU3dCallAndroid.showRateGame\n", printed.ToString());
		// The ads follow the result screen within half a second.
		Do("wait 0.5");
		Assert.EndsWith("Ads.showAllAds\n", printed.ToString());
		Start();
		// With rateCount at 3, the result screen makes no rating request.
		GameData.rateCount = 3;
		Play();
		// Twenty seconds without a shot end the level in a fail, with no stars and no newly
		// unlocked level.
		Do("wait 20");
		Assert.EndsWith("gameOverObj: kills=0 headShots=0 result=MISSION FAIL level=LV:1", Screen);
		Assert.Equal(0, GameData.getStars(1));
		Assert.Equal(1, GameData.level_DefaultMode_MAP3);
		Assert.DoesNotContain("showRateGame", printed.ToString());
	}
	
	[Fact]
	public void Job11_StarsFollowTheHitRatioAroundEachBound() {
		Start();
		Play();
		// Hits in 20 shots, and the stars they give: 0.85, 0.65 and 0.45 fall on the lower side.
		foreach (int[] c in new int[][] { new[] { 18, 3 }, new[] { 17, 2 }, new[] { 14, 2 }, new[] { 13, 1 }, new[] { 9, 1 }, new[] { 8, 0 } }) {
			GameData.shootCount = 20;
			GameData.shoothited = c[0];
			// Each broadcast scores level 1 again from the set counts, so later, lower results
			// replace earlier ones. For example, 18/20 = 0.9 gives 3 stars, and 17/20 = 0.85 gives
			// 2.
			Messenger<bool>.Broadcast("showGameOver", true);
			Assert.Equal(c[1], GameData.getStars(1));
		}
	}
	
	[Fact]
	public void Job12_ResultButtonsPlayAgainOrLeave() {
		Start();
		Play();
		Fail();
		// Rank passes level 1 and board 1 to the leaderboard call.
		Do("click ResponseGameOverBtn Rank", "click ResponseGameOverBtn ShareBtn");
		Assert.Contains("U3dCallAndroid.ShowLeaderboardsRequested 1 1\nU3dCallAndroid.ShareOther\n", printed.ToString());
		// Restart rebuilds the same level with full life and three gangsters.
		Do("click ResponseGameOverBtn RestartBtn");
		Assert.True(Shown("playObj") && !Shown("gameOverObj"));
		Assert.Equal(100, Player.lifeValue);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Gangsters").Length);
		Fail();
		// NextLevel after a fail still selects and unlocks level 2 and starts it.
		Do("click ResponseGameOverBtn NextLevelBtn");
		Assert.Equal(2, GameData.levelSelected_DefaultMode);
		Assert.Equal(2, GameData.level_DefaultMode_MAP3);
		Assert.Contains("level=LV:2", Screen);
		Fail();
		Do("click ResponseGameOverBtn ShopBtn");
		AssertShopOpened();
		Assert.False(Shown("playObj"));
	}
	
	[Fact]
	public void Job13_WeaponsStorePagesShowsBuysAndEquips() {
		Start();
		// Paging back from the opening page shows weapon 7, and paging forward again shows weapons
		// 1 to 3.
		Do("click MenuBtnResponse PlayBtn", "click ResponseStoreBtn WeaponsBtn", "click ResponseWeaponsBtn W_Pre");
		Assert.Contains("weaponsObjs=7 ", Screen);
		Do("click ResponseWeaponsBtn W_Next", "click ResponseWeaponsBtn WeaponW2");
		Assert.Contains("weaponsObjs=1,2,3 dmgs=1,2,3 frates=1,2,3 curPageLable=1 weaponSS=JuJi_02 unlockPriceBg unlockPrice=400 ", Screen);
		Assert.Equal(0, GameData.curSelectedGun);
		// Unlocking weapon 2 for 400 leaves 100 coins. Choosing it equips gun 1 and saves it under
		// curSelectedAwp, and 60 coins of bullets leave 40.
		Do("click ResponseWeaponsBtn UnlockBtn", "click ResponseWeaponsBtn WeaponW2", "click ResponseWeaponsBtn BuyBullet");
		Assert.Equal(1, GameData.curSelectedGun);
		Assert.Equal(1, PlayerPrefs.GetInt("curSelectedAwp", 0));
		Assert.Contains("bulletPriceBg bulletPrice=60 selectedKK=@2 bulletCount=5/X,13/X coins=40 ", Screen);
		// Gun 6, activated by hand, is equipped from the next page and saved under
		// curSelectedJiQiang.
		GameData.gunBActivate[6] = true;
		Do("click ResponseWeaponsBtn W_Next", "click ResponseWeaponsBtn WeaponW7");
		Assert.Equal(6, PlayerPrefs.GetInt("curSelectedJiQiang", 0));
		// Bullets bought for gun 1 while page 3 is shown leave page 3's count of gun 7 as it is.
		GameData.coinCount = 500;
		Do("click ResponseWeaponsBtn WeaponW1", "click ResponseWeaponsBtn W_Next", "click ResponseWeaponsBtn BuyBullet");
		// 50 coins pay for gun 1's bullets, leaving 450, while the shown count stays at gun 7's 3.
		Assert.Contains("bulletCount=3/X coins=450", Screen);
	}
	
	[Fact]
	public void Job14_SettingsUpgradeDefenseAndKeepTheSensitivity() {
		Start();
		// Defence costs one coin a point: typing 30 raises it to 30 and takes 500 down to 470.
		Do("click MenuBtnResponse SettingBtn", "type 30", "click ResponseStoreBtn Upgrade");
		Assert.Equal(30, GameData.defensePower);
		Assert.Contains("defense=Defense:30 needCoins=$30 coins=470", Screen);
		// Empty, non-numeric, negative and unaffordable entries are each refused without charge.
		// The last one, 1000 against 470 coins, leaves the not-enough message.
		foreach (string text in new string[] { "type", "type abc", "type -5", "type 1000" }) {
			Do(text, "click ResponseStoreBtn Upgrade");
			Assert.Equal(30, GameData.defensePower);
			Assert.Equal(470, GameData.coinCount);
		}
		Assert.Contains("msg=Not enough coins!", Screen);
		// 0.53, the first sensitivity, puts the slider on 0.5.
		Do("click ResponseStoreBtn SettingsBtn");
		Assert.Contains("sensitivity=0.50 ", Screen);
		// The stored sensitivity is the slider value plus 0.03: 0.7 gives 0.73, just as the first
		// 0.53 shows as 0.5.
		Do("slider sensitivity 0.7");
		Assert.Equal(0.73f, GameData.sensitivityValue, 5);
		Assert.Contains("sensitivityLabel=Adjust Sensitivity:0.7", Screen);
		// Leaving and reopening the page sets the slider back from the stored value.
		Do("click ResponseStoreBtn WeaponsBtn", "click ResponseStoreBtn SettingsBtn");
		Assert.Equal(0.7f, Gui<StoreSniperNew>().sensitivity.sliderValue, 5);
	}
	
	[Fact]
	public void Job15_FreeCoinsOpensTheOfferWallAndPaysNothing() {
		Start();
		// The offer wall pays nothing, so coins stay at the starting 500.
		Do("click MenuBtnResponse ShopBtn", "click ResponseStoreBtn FreeCoinsBtn");
		Assert.Equal("TapjoyAds.ShowOffer\n", printed.ToString());
		Assert.Equal(500, GameData.coinCount);
	}
	
	[Fact]
	public void Job16_RankShowsEachMapAndItsBoards() {
		Start();
		GameData.level_DefaultMode_MAP1 = 12;
		GameData.level_DefaultMode_MAP2 = 30;
		GameData.level_DefaultMode_MAP3 = 7;
		GameData.level_DefaultMode_MAP4 = 40;
		// The rank list runs in map order 3, 2, 1, 4. Each board button passes its map's level
		// with board numbers 1 to 4 in that order, and CJBtn passes MAP4's level.
		Do("click MenuBtnResponse PlayBtn", "click ResponseStoreBtn RankBtn");
		Assert.Contains("rankObj: rank=LEVEL:7,LEVEL:30,LEVEL:12,LEVEL:40", Screen);
		// Clears the captured output so only the board and achievement calls remain.
		printed.GetStringBuilder().Clear();
		Do("click ResponseStoreBtn RankBtn1", "click ResponseStoreBtn RankBtn2", "click ResponseStoreBtn RankBtn3",
		   "click ResponseStoreBtn RankBtn4", "click ResponseStoreBtn CJBtn");
		Assert.Equal("U3dCallAndroid.ShowLeaderboardsRequested 7 1\nU3dCallAndroid.ShowLeaderboardsRequested 30 2\n"
			+ "U3dCallAndroid.ShowLeaderboardsRequested 12 3\nU3dCallAndroid.ShowLeaderboardsRequested 40 4\n"
			+ "U3dCallAndroid.ShowAchievementsRequested 40\n", printed.ToString());
	}
	
	[Fact]
	public void Job17_GangstersShootReloadDieAndStop() {
		Start();
		Play();
		// Life falls from 100 to 82 in the first 2.5 s. With defence set to 4, each later stretch
		// costs 6.
		Do("wait 2.5");
		Assert.Equal(82, Player.lifeValue);
		GameData.defensePower = 4;
		Do("wait 2");
		Assert.Equal(76, Player.lifeValue);
		GameObject ahead = GameObject.FindGameObjectsWithTag("Gangsters")[1];
		Do("wait 2");
		Assert.Equal(70, Player.lifeValue);
		Assert.Equal(WrapMode.Once, ahead.GetComponent<Animation>()["reload"].wrapMode);
		// Only ReloadComplete, at the end of the reload clip, lets them fire again.
		Do("wait 3");
		Assert.Equal(64, Player.lifeValue);
		// Crouching stops the damage: life holds at 64 over the 2 s.
		Do("click ResponsePlayBtn ShootBtn", "wait 2");
		Assert.Equal(64, Player.lifeValue);
		// Standing and firing straight kills the gangster ahead: it is retagged, its collider is
		// turned off, and its die clip is set to play once and is still running.
		Do("click ResponsePlayBtn HideBtn", "click ResponsePlayBtn FireBtn");
		Assert.Equal("GangstersDeath", ahead.tag);
		Assert.False(ahead.GetComponent<Collider>().enabled);
		Assert.Equal(WrapMode.Once, ahead.GetComponent<Animation>()["die"].wrapMode);
		Assert.True(ahead.GetComponent<Animation>().isPlaying);
		// The other two fall to the same turns as in KillAll, this time without the head aim. Once
		// all are dead, life stays at 64 through the 5 s.
		Do("drag -22.64 0", "click ResponsePlayBtn FireBtn", "drag 45.28 0", "click ResponsePlayBtn FireBtn", "wait 5");
		Assert.Contains("MISSION COMPLETE", Screen);
		Assert.Equal(64, Player.lifeValue);
	}
	
	[Fact]
	public void Job18_MessagesShowForAMoment() {
		Start();
		Do("click MenuBtnResponse PlayBtn", "click ResponseStoreBtn Map3Btn");
		// A message lasts about 2 s: still shown at 1.8 s and gone by 2.0 s.
		Assert.Contains("msg: msg=Not enough coins!", Screen);
		Do("wait 1.8");
		Assert.True(Shown("msg"));
		Do("wait 0.2");
		Assert.False(Shown("msg"));
	}
	
	[Fact]
	public void Job19_ProgressIsKeptThroughPlayerPrefs() {
		Start();
		// Map 2 costs 300, leaving 200. Clearing level 1 there with three kills adds 15, and the
		// defence upgrade of 5 below takes 5.
		Do("click MenuBtnResponse PlayBtn", "click ResponseStoreBtn Map2Btn", "click ResponseStoreBtn PlayBtn");
		KillAll();
		Do("click ResponseGameOverBtn ShopBtn", "click ResponseStoreBtn SettingsBtn", "type 5", "click ResponseStoreBtn Upgrade", "slider sensitivity 0.2");
		// Saved through GameData's own save methods, so the second copy can check that they reach
		// PlayerPrefs.
		GameData.saveGunBActivate(2, true);
		GameData.saveMedical(4);
		GameData.saveGunBulletsClip(0, 9);
		// Playing saves the sensitivity.
		Do("click ResponseStoreBtn PlayBtn", "click ResponsePlayBtn BackBtn");
		// The next start: a new copy of the game, with these PlayerPrefs, reads them on first use.
		Assembly game = new AssemblyLoadContext("next start", true).LoadFromAssemblyPath(typeof(GameData).Assembly.Location);
		// The second copy has its own PlayerPrefs static, so the current dictionary is handed over
		// before any of its GameData fields are read; read earlier, they would start from empty
		// prefs.
		FieldInfo prefs = typeof(PlayerPrefs).GetField("values", BindingFlags.NonPublic | BindingFlags.Static);
		game.GetType("UnityEngine.PlayerPrefs").GetField("values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, prefs.GetValue(null));
		Func<string, object> saved = name => game.GetType("GameData").GetField(name).GetValue(null);
		Assert.Equal(200 + 15 - 5, saved("coinCount"));
		Assert.Equal(2, saved("level_DefaultMode_MAP2"));
		// getStars reads the current map, so curMap is set to 2 before asking for level 1's three
		// stars.
		game.GetType("GameData").GetField("curMap").SetValue(null, 2);
		Assert.Equal(3, game.GetType("GameData").GetMethod("getStars").Invoke(null, new object[] { 1 }));
		Assert.True(((bool[])saved("mapBActivate"))[1] && ((bool[])saved("gunBActivate"))[2]);
		// Gun 0 keeps 2 rounds of its 5 after the three KillAll shots, and its clips stay at the
		// saved 9.
		Assert.Equal(new int[] { 2, 9 }, new int[] { ((int[])saved("gunBullets"))[0], ((int[])saved("gunsBulletsClip"))[0] });
		// One completed level has raised rateCount to 1.
		Assert.Equal(new object[] { 4, 5, 1 }, new object[] { saved("medicalCount"), saved("defensePower"), saved("rateCount") });
		// The slider's 0.2 was stored as 0.23.
		Assert.Equal(0.23f, (float)saved("sensitivityValue"), 5);
	}
}
