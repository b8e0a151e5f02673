using UnityEngine;

/// <summary>
/// Game data shared by every screen. Each saveX sets the value and writes it to PlayerPrefs; the
/// saved values are read back, with defaults, when the class is first used.
/// </summary>
public class GameData {
	public static GameState gameState = GameState.GAMEMENU;
	public static string unlockSuccess = "Unlocked for $ coins!";
	public static string noCoins = "Not enough coins!";
	public static int coinCount = PlayerPrefs.GetInt("coinCount", 500);
	
	// Maps 1..4; the first map button selects curMap 3. Maps 2 and 3 (index 1 and 2) are bought.
	public static int curMap = 3;
	public static bool[] mapBActivate = LoadBools("mapBActivate", new bool[] { true, false, false, true });
	public static int[] mapPrice = { 0, 300, 1000, 0 };
	
	// Furthest level reached on each map; level_DefaultMode_CurMap is that of curMap.
	public static int level_DefaultMode_MAP1 = PlayerPrefs.GetInt("level_DefaultMode_MAP1", 1);
	public static int level_DefaultMode_MAP2 = PlayerPrefs.GetInt("level_DefaultMode_MAP2", 1);
	public static int level_DefaultMode_MAP3 = PlayerPrefs.GetInt("level_DefaultMode_MAP3", 1);
	public static int level_DefaultMode_MAP4 = PlayerPrefs.GetInt("level_DefaultMode_MAP4", 1);
	public static int level_DefaultMode_CurMap = level_DefaultMode_MAP3;
	public static int levelSelected_DefaultMode = 1;
	
	public static int defensePower = PlayerPrefs.GetInt("defensePower", 0);
	public static float sensitivityValue = PlayerPrefs.GetFloat("sensitivityValue", 0.53f);
	// The sight's fov; DoCameraFovS spans fovmax - fovmin = 37.
	public static float fov = 45, fovmin = 8, fovmax = 45;
	public static bool bLookDownMap = true;
	public static int rateCount = PlayerPrefs.GetInt("rateCount", 0);
	
	// The level being played: gangsters placed and killed, shots fired and hit.
	public static int kills, headshots, shootCount, shoothited, gCountOneLevel_DefaultMode, gCountKilled_DefaultMode;
	
	// Guns 0-4 are rifles (the Awp choice), 5-6 machine guns (the JiQiang choice), 7 the grenade and
	// 8 the gun SwitchBtn takes after a machine gun. Prices are per clip.
	public static int curSelectedAwp = PlayerPrefs.GetInt("curSelectedAwp", 0);
	public static int curSelectedJiQiang = PlayerPrefs.GetInt("curSelectedJiQiang", 5);
	public static int curSelectedGun = curSelectedAwp;
	public static bool[] gunBActivate = LoadBools("gunBActivate", new bool[] { true, false, false, false, false, true, false, true, true });
	public static int[] gunsPrice = { 0, 400, 800, 1500, 2500, 0, 1200, 0, 0 };
	public static int[] gunsBulletsPrice = { 5, 6, 8, 10, 12, 10, 15, 20, 3 };
	public static int[] gunsBulletsPerClip = { 5, 5, 5, 6, 8, 30, 40, 1, 12 };
	public static int[] gunsBulletsClip = LoadInts("gunsBulletsClip", new int[] { 5, 3, 3, 3, 3, 3, 3, 2, 3 });
	public static int[] gunBullets = LoadInts("gunBullets", gunsBulletsPerClip);
	public static int[] DMGS = { 3, 3, 4, 5, 5, 2, 3, 5, 1 };
	public static int[] FRATES = { 2, 3, 3, 3, 4, 5, 5, 1, 3 };
	public static int medicalCount = PlayerPrefs.GetInt("medicalCount", 2);
	public static int medicalPrice = 50;
	
	/// <summary>
	/// Buys countText (a whole number, as typed) items at price each. Returns the count paid for, or
	/// 0 when the text is no positive number or coins are short (then the no-coins message shows).
	/// </summary>
	public static int Buy(string countText, int price) {
		int count;
		if (!int.TryParse(countText, out count) || count <= 0)
			return 0;
		if (coinCount < count * price) {
			Messenger<string>.Broadcast("showMsg", noCoins);
			return 0;
		}
		saveCoinCount(coinCount - count * price);
		return count;
	}
	
	public static void saveCoinCount(int count) {
		PlayerPrefs.SetInt("coinCount", coinCount = count);
	}
	
	public static void saveLevelDefaultMode(int level) {
		level_DefaultMode_CurMap = level;
		switch (curMap) {
		case 1:
			level_DefaultMode_MAP1 = level;
			break;
		case 2:
			level_DefaultMode_MAP2 = level;
			break;
		case 3:
			level_DefaultMode_MAP3 = level;
			break;
		case 4:
			level_DefaultMode_MAP4 = level;
			break;
		}
		PlayerPrefs.SetInt("level_DefaultMode_MAP" + curMap, level);
	}
	
	public static void saveStars(int level, int stars) {
		PlayerPrefs.SetInt("stars" + curMap + "_" + level, stars);
	}
	
	public static int getStars(int level) {
		return PlayerPrefs.GetInt("stars" + curMap + "_" + level, 0);
	}
	
	public static void saveMapBActivate(int index, bool bActivate) {
		mapBActivate[index] = bActivate;
		PlayerPrefs.SetInt("mapBActivate" + index, bActivate ? 1 : 0);
	}
	
	public static void saveDefensePower(int power) {
		PlayerPrefs.SetInt("defensePower", defensePower = power);
	}
	
	public static void saveSensitivityValue(float value) {
		PlayerPrefs.SetFloat("sensitivityValue", sensitivityValue = value);
	}
	
	public static void saveRateCount(int count) {
		PlayerPrefs.SetInt("rateCount", rateCount = count);
	}
	
	public static void saveCurSelectedAwp(int gun) {
		PlayerPrefs.SetInt("curSelectedAwp", curSelectedAwp = gun);
	}
	
	public static void saveCurSelectedJiQiang(int gun) {
		PlayerPrefs.SetInt("curSelectedJiQiang", curSelectedJiQiang = gun);
	}
	
	public static void saveGunBActivate(int gun, bool bActivate) {
		gunBActivate[gun] = bActivate;
		PlayerPrefs.SetInt("gunBActivate" + gun, bActivate ? 1 : 0);
	}
	
	public static void saveGunBulletsClip(int gun, int clips) {
		gunsBulletsClip[gun] = clips;
		PlayerPrefs.SetInt("gunsBulletsClip" + gun, clips);
	}
	
	// Saves the rounds in every gun.
	public static void saveGunBullets() {
		for (int i = 0; i < gunBullets.Length; i++)
			PlayerPrefs.SetInt("gunBullets" + i, gunBullets[i]);
	}
	
	public static void saveMedical(int count) {
		PlayerPrefs.SetInt("medicalCount", medicalCount = count);
	}
	
	static int[] LoadInts(string key, int[] defaults) {
		int[] values = new int[defaults.Length];
		for (int i = 0; i < values.Length; i++)
			values[i] = PlayerPrefs.GetInt(key + i, defaults[i]);
		return values;
	}
	
	static bool[] LoadBools(string key, bool[] defaults) {
		bool[] values = new bool[defaults.Length];
		for (int i = 0; i < values.Length; i++)
			values[i] = PlayerPrefs.GetInt(key + i, defaults[i] ? 1 : 0) == 1;
		return values;
	}
}
