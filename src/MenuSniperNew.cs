/*
 * Runs the main menu: Start hides every object in guiObjs, shows the menu and registers the button
 * and ShowMenu events. MenuBtnResponse hides the menu and broadcasts ShowStore with GAMELEVEL,
 * GAMESHOP or GAMESETTING for the play, shop and settings buttons, and hands the other buttons to
 * platform, ad or exit calls. ShowMenu brings the menu back and sets the state to GAMEMENU.
 */
using UnityEngine;

public class MenuSniperNew : MonoBehaviour
{
    public GameObject menuObj;
    public GameObject[] guiObjs;
    void Start()
    {
        Messenger<string>.AddListener("MenuBtnResponse", MenuBtnResponse);
        Messenger.AddListener("ShowMenu", ShowMenu);
        foreach (GameObject go in guiObjs)
        {
            go.SetActiveRecursively(false);
        }
        menuObj.SetActiveRecursively(true);
    }

    void Update()
    {

    }
    public void MenuBtnResponse(string btnname)
    {
        if ("PlayBtn".Equals(btnname))
        {
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMELEVEL);
            menuObj.SetActiveRecursively(false);
        }
        else if ("ShopBtn".Equals(btnname))
        {
            menuObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESHOP);
        }
        else if ("SettingBtn".Equals(btnname))
        {
            menuObj.SetActiveRecursively(false);
            Messenger<GameState>.Broadcast("ShowStore", GameState.GAMESETTING);
        }
        else if ("ShareBtn".Equals(btnname))
        {
            U3dCallAndroid.ShareOther();
        }
        else if ("RateBtn".Equals(btnname))
        {
            U3dCallAndroid.rateGame();
        }
        else if ("ExitBtn".Equals(btnname))
        {
            // The ads call is scheduled by method name half a second later while the exit dialog
            // opens at once, so renaming ShowAllAdsDelay silently breaks it.
            Invoke("ShowAllAdsDelay", 0.5f);
            ExitSniper.exitSniper.ShowExit();
        }
        else if ("MoreBtn".Equals(btnname))
        {
            U3dCallAndroid.ShowMoreGames();
        }
			else if ("GunShootBtn".Equals(btnname))
        {
            U3dCallAndroid.OpenDownload("com.gs.gunshoot");
        }
			else if ("SniperTpBtn".Equals(btnname))
        {
            U3dCallAndroid.OpenDownload("com.ixdanex.snipertp");
        }
        else if ("CJBtn".Equals(btnname))
        {
            // Achievements use the highest level across all four maps: 12, 30, 7 and 20 give 30.
            int ranks = GameData.level_DefaultMode_MAP1 > GameData.level_DefaultMode_MAP2 ? GameData.level_DefaultMode_MAP1 : GameData.level_DefaultMode_MAP2;
            ranks = ranks > GameData.level_DefaultMode_MAP3 ? ranks : GameData.level_DefaultMode_MAP3;
            ranks = ranks > GameData.level_DefaultMode_MAP4 ? ranks : GameData.level_DefaultMode_MAP4;
            U3dCallAndroid.ShowAchievementsRequested(ranks);
        }
    }
    public void OpenExitDialogDelay()
    {
        U3dCallAndroid.OpenExitDialog();
    }
    public void ShowAllAdsDelay()
    {
        Ads.ads.showAllAds();
    }
    public void ShowMenu()
    {
        // Other screens reach this through the ShowMenu event; setting GAMEMENU here makes Escape
        // open the exit dialog again.
        GameData.gameState = GameState.GAMEMENU;
        menuObj.SetActiveRecursively(true);
    }
}
