/*
 * Drives the level-select grid, 18 levels per page, and maps the Escape key to a back action for
 * each game state. showLevels() copies the current map's reached level into the shared current and
 * selected level, works out its page and slot, and draws that page. The private overload paints
 * each box as selected, unlocked or locked and fills stars for completed slots. ResponseLevelBtn
 * changes the selection or pages, with curPage and curPos fixed at the reached level and iPage the
 * page on view.
 */
using UnityEngine;

public class LevelSniper : MonoBehaviour
{
    public GameObject[] levels;
    public GameObject[] stars;
    public UILabel[] levelsNum;
    private int curPage, curPos, iPage;
    void Start()
    {
        Messenger<string>.AddListener("ResponseLevelBtn", ResponseLevelBtn);
        Messenger.AddListener("showLevels", showLevels);
    }

    void Update()
    {
        // In GAMEOVER, Escape acts as the shop button, which hides the game-over and play screens
        // and opens the store.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (GameData.gameState)
            {
                case GameState.GAMEPLAY:
                    Messenger<string>.Broadcast("ResponsePlayBtn", "BackBtn");
                    break;
                case GameState.GAMEMENU:
                    ExitSniper.exitSniper.ShowExit();
                    break;
                case GameState.GAMESWITCHWEAPONS:
                case GameState.GAMESETTING:
                case GameState.GAMESHOP:
                case GameState.GAMESTORE:
                case GameState.GAMELEVEL:
                case GameState.GAMERANK:
                    Messenger<string>.Broadcast("ResponseStoreBtn", "BackBtn");
                    break;
                case GameState.GAMEOVER:
                    Messenger<string>.Broadcast("ResponseGameOverBtn", "ShopBtn");
                    break;
            } 
        }
    }
    public void showLevels()
    {
        switch (GameData.curMap)
        {
            case 1:
                GameData.level_DefaultMode_CurMap = GameData.level_DefaultMode_MAP1;
                break;
            case 2:
                GameData.level_DefaultMode_CurMap = GameData.level_DefaultMode_MAP2;
                break;
            case 3:
                GameData.level_DefaultMode_CurMap = GameData.level_DefaultMode_MAP3;
                break;
            case 4:
                GameData.level_DefaultMode_CurMap = GameData.level_DefaultMode_MAP4;
                break;
        }
        // Levels count from 1, so reached level 20 gives page 19 / 18 = 1 and slot 19 % 18 + 1 =
        // 2, the second box of the second page; level 18 gives page 0, slot 18.
        iPage = curPage = (GameData.level_DefaultMode_CurMap - 1) / 18;//当前所在关卡的页数
        curPos = (GameData.level_DefaultMode_CurMap - 1) % 18 + 1;//当前所在关卡的位置
        GameData.levelSelected_DefaultMode = GameData.level_DefaultMode_CurMap;
        showLevels(curPage, curPos - 1);
    }
    /// <summary>
    /// pos is the number of boxes before the reached one on the page; boxes up to and including
    /// index pos are unlocked, and only those before it show stars.
    /// </summary>
    private void showLevels(int iPage, int pos)
    {
        for (int i = 0; i < levels.Length; i++)
        {
            UISlicedSprite[] usSprites = levels[i].GetComponentsInChildren<UISlicedSprite>();
            int level = iPage * 18 + i + 1;
            levelsNum[i].text = "" + level;
            foreach (UISlicedSprite us in usSprites)
            {
                // With pos 1, boxes 0 and 1 are unlocked and drawn as Box2 when they hold the
                // selected level or Box3 otherwise, and boxes from 2 on are locked as Box1.
                if (i < pos + 1)
                {
                    if (GameData.levelSelected_DefaultMode == level)
                    {
                        us.sprite = us.atlas.GetSprite("Level_Box2");
                    }
                    else
                    {
                        us.sprite = us.atlas.GetSprite("Level_Box3");
                    }
                }
                else
                {
                    us.sprite = us.atlas.GetSprite("Level_Box1");
                }
            }
            if (i < pos)
            {
                stars[i].SetActiveRecursively(true);
                levelsNum[i].gameObject.SetActiveRecursively(true);
                UISprite[] usSprites1 = stars[i].GetComponentsInChildren<UISprite>();
                // Stars light left to right: a saved count of 2 lights the first two star sprites
                // and dims the rest.
                int num = GameData.getStars(level);
                int j = 0;
                if (i < pos)
                {
                    foreach (UISprite us in usSprites1)
                    {
                        if (j < num)
                        {
                            us.sprite = us.atlas.GetSprite("Level_Star");
                        }
                        else
                        {
                            us.sprite = us.atlas.GetSprite("Level_UnStar");
                        }
                        j++;
                    }
                }
                else
                {
                    stars[i].SetActiveRecursively(false);
                }
            }
            else
            {
                stars[i].SetActiveRecursively(false);
            }
        }
    }
    public void ResponseLevelBtn(string btnStr)
    {
        if (btnStr.StartsWith("Level"))
        {
            // Button names carry a 1-based slot on the page, so Level7 on page 1 selects level 18
            // + 7 = 25.
            int level = int.Parse(btnStr.Replace("Level", ""));
            if (iPage == curPage)
            {
                // On the reached level's page, slots past it are locked and the press is ignored.
                if (level > curPos)
                {
                    return;
                }
            }
            GameData.levelSelected_DefaultMode = iPage * 18 + level;
            int posF = 0;
            if (curPage == iPage)
            {
                posF = curPos - 1;
            }
            else if (iPage < curPage)
            {
                // Pages before the reached one are fully completed, so all 18 boxes are unlocked
                // and starred.
                posF = 18;
            }
            showLevels(iPage, posF);
        }
        else if ("NextBtn".Equals(btnStr))
        {
            // Paging forward stops at the reached level's page, so pages beyond it are never
            // drawn.
            if (iPage == curPage)
            {
                return;
            }
            iPage++;
            int pos = 0;
            if (curPage == iPage)
            {
                pos = curPos - 1;
            }
            else if (iPage < curPage)
            {
                pos = 18;
            }
            showLevels(iPage, pos);
        }
        else if ("PreBtn".Equals(btnStr))
        {
            if (iPage <= 0)
            {
                return;
            }
            iPage--;
            int pos = 0;
            if (curPage == iPage)
            {
                pos = curPos - 1;
            }
            else if (iPage < curPage)
            {
                pos = 18;
            }
            showLevels(iPage, pos);
        }
    }
}
