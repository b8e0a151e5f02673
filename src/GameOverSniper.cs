/*
 * Builds the end-of-mission screen and handles its buttons, both reached through named Messenger
 * events registered in Start. showGameOver saves gun ammo and fills the labels. On a win it grades
 * hit accuracy into zero to three stars, saves them and unlocks the next level; on a loss it hides
 * the stars and the next-level button. ResponseGameOverBtn restarts, advances, opens the store or
 * shows a leaderboard, and restart and next level broadcast ShowPlay, startGame and updatePlayData
 * in that order.
 */
using UnityEngine;

public class GameOverSniper : MonoBehaviour
{
    public GameObject gameOverObj;
    public UILabel kills, headShots, result, level;
    public UISprite[] stars;
    public GameObject nextLevel,playObj;
    void Start()
    {
        Messenger<string>.AddListener("ResponseGameOverBtn", ResponseGameOverBtn);
        Messenger<bool>.AddListener("showGameOver", showGameOver);
    }

    void Update()
    {

    }

    public void showGameOver(bool bwin)
    {
		Ads.ads.displayAdmob ();
        GameData.saveGunBullets(); //保存 枪械 弹药
        GameData.gameState = GameState.GAMEOVER;
        gameOverObj.SetActiveRecursively(true);
        kills.text = "" + GameData.kills;
        headShots.text = "" + GameData.headshots;
        level.text = "LV:" + GameData.levelSelected_DefaultMode;
        if (bwin)
        {
            result.text = "MISSION COMPLETE";
            int num = 0;//星数
            // Accuracy is hits over shots: 18 of 20 gives 0.9 and three stars, 17 of 20 gives
            // exactly 0.85 and only two, 9 of 20 gives 0.45 and one, and 8 of 20 gives none.
            float rateHit = (float)GameData.shoothited / GameData.shootCount;
            if (rateHit > 0.85f)
            {
                num = 3;
            }
            else if (rateHit <= 0.85f && rateHit > 0.65f)
            {
                num = 2;
            }
            else if (rateHit <= 0.65f && rateHit >= 0.45f)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }
            GameData.saveStars(GameData.levelSelected_DefaultMode, num);
            //更新评价UI
            for (int i = 0; i < 3; i++)
            {
                stars[i].gameObject.SetActiveRecursively(true);
                if (i < num)
                {
                    stars[i].sprite = stars[i].atlas.GetSprite("Level_Star");
                }
                else
                {
                    stars[i].sprite = stars[i].atlas.GetSprite("Level_UnStar");
                }
            }
            //更新关卡
            if (GameData.levelSelected_DefaultMode + 1 > GameData.level_DefaultMode_CurMap)
            {
                // Only raises the saved unlock: finishing level 5 when level 8 is already reached
                // leaves 8, while finishing level 8 saves 9.
                GameData.saveLevelDefaultMode(GameData.levelSelected_DefaultMode + 1);
            }
            nextLevel.SetActiveRecursively(true);
        }
        else
        {
            result.text = "MISSION FAIL";
            for (int i = 0; i < 3; i++)
            {
                stars[i].gameObject.SetActiveRecursively(false);
            }
            nextLevel.SetActiveRecursively(false);
        }
        if(GameData.rateCount<3)
        {
            // The count is saved before prompting, so the rating prompt appears on at most three
            // game-over screens, at counts 0, 1 and 2.
            GameData.saveRateCount(GameData.rateCount+1);
            U3dCallAndroid.showRateGame();
        }
        // The method is called by name after half a second, so renaming DelayShowAds breaks this
        // call without a compile error.
        Invoke("DelayShowAds", 0.5f);
    }
    public void DelayShowAds()
    {
        Ads.ads.showAllAds();
    }

    public void ResponseGameOverBtn(string btnStr)
    {
        if ("RestartBtn".Equals(btnStr))
        {
            gameOverObj.SetActiveRecursively(false);
            Messenger.Broadcast("ShowPlay");
            Messenger.Broadcast("startGame");
            Messenger.Broadcast("updatePlayData");
        }
        else if ("NextLevelBtn".Equals(btnStr))
        {
            Ads.ads.hideAdmob();
            gameOverObj.SetActiveRecursively(false);
            // Selection moves forward by one, and the unlocked level is saved only if the
            // selection passes it.
            GameData.levelSelected_DefaultMode++;
            if (GameData.level_DefaultMode_CurMap < GameData.levelSelected_DefaultMode)
            {
                GameData.saveLevelDefaultMode(GameData.levelSelected_DefaultMode);
            }
            Messenger.Broadcast("ShowPlay");
            Messenger.Broadcast("startGame");
            Messenger.Broadcast("updatePlayData");
        }
        else if ("ShopBtn".Equals(btnStr))
        {
            playObj.SetActiveRecursively(false);
            gameOverObj.SetActiveRecursively(false);
            // Random.Range with int bounds excludes the upper bound, so 5 to 9, half of the ten
            // values, open the weapons view and 0 to 4 the settings view.
            if (Random.Range(0,10) >= 5)
            {
                Messenger<GameState>.Broadcast("ShowStore",GameState.GAMESWITCHWEAPONS);
            }
            else
            {
                Messenger<GameState>.Broadcast("ShowStore",GameState.GAMESETTING);
            }
        }
        else if ("ShareBtn".Equals(btnStr))
        {
            U3dCallAndroid.ShareOther();
        }
        else if ("Rank".Equals(btnStr))
        {
            //排行榜
            switch (GameData.curMap)
            {
                // Each map passes its own saved level with a fixed board number that does not
                // follow the map number; a map outside 1 to 4 shows no board.
                case 1:
                    U3dCallAndroid.ShowLeaderboardsRequested(GameData.level_DefaultMode_MAP1, 3);
                    break;
                case 2:
                    U3dCallAndroid.ShowLeaderboardsRequested(GameData.level_DefaultMode_MAP2, 2);
                    break;
                case 3:
                    U3dCallAndroid.ShowLeaderboardsRequested(GameData.level_DefaultMode_MAP3, 1);
                    break;
				case 4:
					U3dCallAndroid.ShowLeaderboardsRequested(GameData.level_DefaultMode_MAP4, 4);
					break;
            }
        }
    }
}
