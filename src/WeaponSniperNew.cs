/*
 * Weapon-selection screen showing three pages of three slots, indices 0-8, with only 0-6 treated
 * as guns. ShowWeapons redraws the current page's slots, lock icons, clip counts and the frame
 * around the equipped gun. ShowWeapon fills the detail panel for the locally browsed gun: its
 * price, damage and fire-rate pips, and sprite. ResponseWeaponsBtn pages through the slots,
 * browses, buys clips and unlocks guns. The browsed gun can be locked while
 * GameData.curSelectedGun stays on the last unlocked choice.
 */
using UnityEngine; 
	
public class WeaponSniperNew : MonoBehaviour { 
	public GameObject[] weaponsObjs;
	/// <summary>
	/// Page index, wrapped within 0-2 by the Next and Pre buttons.
	/// </summary>
	private int curPage = 0;
	private const int curPageCounts = 3;
	public UILabel curPageLable;
	/// <summary>
	/// Gun currently browsed in the detail panel; it may be locked, unlike GameData.curSelectedGun.
	/// </summary>
	private int curSelectedGun;
	public UISlicedSprite weaponSS;
	public GameObject bulletPriceBg;
	public UILabel bulletPrice;
	public GameObject unlockPriceBg;
	public UILabel unlockPrice;
	public GameObject selectedKK;
	public GameObject[] dmgs;
	public GameObject[] frates;
	public UILabel[] bulletCount;
	public UILabel coins;
	public GameObject[] locks;
	
	// Use this for initialization
	void Start () {
		Messenger.AddListener("ShowWeapons", ShowWeapons);
		Messenger.AddListener("ShowWeapon", ShowWeapon);
		Messenger.AddListener("updateStoreData", updateStoreData);
		Messenger<string>.AddListener("ResponseWeaponsBtn", ResponseWeaponsBtn);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowWeapons() {
		// Everything is hidden first so that only the current page's guns get re-shown below.
		foreach (GameObject g in weaponsObjs) 
			g.SetActiveRecursively(false);
		
		curPageLable.text = string.Empty + (curPage + 1);
		
		// The frame appears only when the equipped gun lies on this page and is at most 6; page 1,
		// for example, covers 3-5.
		if (GameData.curSelectedGun >= curPage * curPageCounts
		    && GameData.curSelectedGun <= curPage * curPageCounts + 2
		    && GameData.curSelectedGun <= 6) {
			selectedKK.transform.position = weaponsObjs[GameData.curSelectedGun].transform.position;
			selectedKK.SetActiveRecursively(true);
		} else {
			selectedKK.SetActiveRecursively(false);
		}
		
		for (int i = 0; i < curPageCounts; i ++) {
			int index = curPage * curPageCounts + i;
			
			// Slots past gun 6 (page 2, slots 1 and 2) hide their count and lock, and their weapon
			// object stays hidden.
			if (index >= 7) {
				bulletCount[i].gameObject.SetActiveRecursively(false);
				locks[i].SetActiveRecursively(false);
				continue;
			}
			
			if (GameData.gunBActivate[index]) {
				bulletCount[i].gameObject.SetActiveRecursively(true);
				bulletCount[i].text = string.Empty + GameData.gunsBulletsClip[index] + "/X";
				
				locks[i].SetActiveRecursively(false);
			} else {
				bulletCount[i].gameObject.SetActiveRecursively(false);
				locks[i].SetActiveRecursively(true);
			}
			
			weaponsObjs[index].SetActiveRecursively(true);
		}
	}
	
	public void ShowWeapon() {
		
		// Same page test as in ShowWeapons, applied to the browsed gun and without the bound at 6.
		if (curSelectedGun >= curPage * curPageCounts 
		    && curSelectedGun <= curPage * curPageCounts + 2) {
			selectedKK.transform.position = weaponsObjs[curSelectedGun].transform.position;
			selectedKK.SetActiveRecursively(true);
		} else {
			selectedKK.SetActiveRecursively(false);
		}
		
		if (GameData.gunBActivate[curSelectedGun]) {
			bulletPriceBg.SetActiveRecursively(true);
			unlockPriceBg.SetActiveRecursively(false);
			unlockPrice.gameObject.SetActiveRecursively(false);
			bulletPrice.gameObject.SetActiveRecursively(true);
			// The price shown is for 10, matching the 10 that BuyBullet buys.
			bulletPrice.text = string.Empty + GameData.gunsBulletsPrice[curSelectedGun] * 10;
		} else {
			bulletPriceBg.SetActiveRecursively(false);
			unlockPriceBg.SetActiveRecursively(true);
			bulletPrice.gameObject.SetActiveRecursively(false);
			unlockPrice.gameObject.SetActiveRecursively(true);
			unlockPrice.text = string.Empty + GameData.gunsPrice[curSelectedGun];
		}
		
		// Each stat has 5 pips; a DMGS value of 3, for example, lights pips 0-2 and hides 3-4.
		for (int i = 0; i < 5; i ++) {
			if (i < GameData.DMGS[curSelectedGun]) {
				dmgs[i].SetActiveRecursively(true);
			} else {
				dmgs[i].SetActiveRecursively(false);
			}
			
			if (i < GameData.FRATES[curSelectedGun]) {
				frates[i].SetActiveRecursively(true);
			} else {
				frates[i].SetActiveRecursively(false);
			}
		}
		
		// Guns 3 and 4 map to JuJi_05 and JuJi_04 respectively; any index outside 0-6 keeps the
		// JuJi_01 default.
		string sname = "JuJi_01";
		switch (curSelectedGun) {
		case 0:
			sname = "JuJi_01";
			break;
		case 1:
			sname = "JuJi_02";
			break;
		case 2:
			sname = "JuJi_03";
			break;
		case 3:
			sname = "JuJi_05";
			break;
		case 4:
			sname = "JuJi_04";
			break;
		case 5:
			sname = "JiQiang_01";
			break;
		case 6:
			sname = "JiQiang_02";
			break;
		}
		weaponSS.sprite = weaponSS.atlas.GetSprite(sname);
	}
	
	public void updateStoreData() {
		coins.text = string.Empty + GameData.coinCount;
	}
	
	public void ResponseWeaponsBtn(string btnname) {
		if ("W_Next".Equals(btnname)) {
			// Paging wraps around, so going Next from page 2 returns to 0 and Pre from page 0 goes
			// to 2.
			curPage ++;
			if (curPage >= 3)
				curPage = 0;
			ShowWeapons();
		} else if ("W_Pre".Equals(btnname)) {
			curPage --;
			if (curPage <= -1)
				curPage = 2;
			ShowWeapons();
		} else if (btnname.StartsWith("WeaponW")) {
			// Button numbers are 1-based, so "WeaponW3" browses gun 2. Only an unlocked gun
			// becomes equipped: guns 0-4 are saved as Awp and the others as JiQiang.
			int index = int.Parse(btnname.Replace("WeaponW", string.Empty));
			curSelectedGun = index - 1;
			if (GameData.gunBActivate[curSelectedGun]) {
				GameData.curSelectedGun = curSelectedGun;
				if (GameData.curSelectedGun <= 4) {
					GameData.saveCurSelectedAwp(GameData.curSelectedGun);
				} else {
					GameData.saveCurSelectedJiQiang(GameData.curSelectedGun);
				}
			}
			ShowWeapon();
		} else if ("BuyBullet".Equals(btnname)) {
			// Charges for 10 at the gun's bullet price and adds 10 to its clip count. The slot
			// label is updated only if the gun sits on the visible page.
			if (GameData.Buy("10", GameData.gunsBulletsPrice[curSelectedGun]) != 0) {
				GameData.saveGunBulletsClip(curSelectedGun, GameData.gunsBulletsClip[curSelectedGun] + 10);
				// Slot index is the gun number mod 3, its position on its page; only the shown page's
				// slots are written.
				if (curSelectedGun / curPageCounts == curPage)
					bulletCount[curSelectedGun % curPageCounts].text = string.Empty + GameData.gunsBulletsClip[curSelectedGun] + "/X";
				coins.text = string.Empty + GameData.coinCount;
			}
		} else if ("UnlockBtn".Equals(btnname)) {
			// After an unlock, both views are redrawn so that the price panel and the lock icon
			// reflect the change.
			if (GameData.Buy("1", GameData.gunsPrice[curSelectedGun]) != 0) {
				GameData.saveGunBActivate(curSelectedGun, true);
				coins.text = string.Empty + GameData.coinCount;
				ShowWeapon();
				ShowWeapons();
			}
		}
	}
}
