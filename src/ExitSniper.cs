/*
 * Shows and answers the exit dialog, with one instance reachable through the static field once
 * Start has run; opening it sets the state to GAMEEXIT, and Close hides it and returns the state
 * to GAMEMENU.
 */
using UnityEngine;

public class ExitSniper : MonoBehaviour
{
    public GameObject exitSniperObj;
    public static ExitSniper exitSniper;

    void Start()
    {
        // Set only in Start, so a caller of ShowExit before this object has started finds it null.
        exitSniper = this;
        exitSniperObj.SetActive(false);
    }

    void Update()
    {
        
    }

    public void ShowExit()
    {
        GameData.gameState = GameState.GAMEEXIT;
        exitSniperObj.SetActive(true);
    }

    public void ExitBtnResponse(string btnname)
    {
        switch (btnname)
        {
            case "Close":
                exitSniperObj.SetActive(false);
                GameData.gameState = GameState.GAMEMENU;
                break;
            case "Exit":
                Application.Quit();
                break;
            case "Rate":
                U3dCallAndroid.rateGame();
                break;
			case "Game1":
				U3dCallAndroid.OpenDownload("com.gs.gunshoot");
				break;
			case "Game2":
				U3dCallAndroid.OpenDownload("com.ixdanex.shootsniper");
				break;
        }
    }
}
