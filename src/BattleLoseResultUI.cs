/*
 * Drives the defeat screen shown after a battle. On Start it sets which action buttons are
 * visible, picks two suggestion entries the player can jump to, and, for ranking matches, fills
 * the opponent panel and the points reward. GetGoToMenu stores the chosen suggestion indices in
 * curLeftIndex and curRightIndex. ChangeGoToUI turns them into sprites and texts, and a click on a
 * suggestion hands its index to BattleCache.ReturnWindowType. All battle data is read from the
 * BattleCache singleton and LocalCache.Gamer.
 */
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

public class BattleLoseResultUI : MonoBehaviour
{
    /// <summary>
    /// Once set by Again, Exit or a suggestion click, those handlers return at once, so a restart
    /// or exit is only started once.
    /// </summary>
    private bool isClick;

    public GameObject BtnAgain;

    public GameObject BtnReport;

    public UISprite SpriteLeftTo;

    public UISprite SpriteRightTo;

    public UILabel LblLeftDesc;

    public UILabel LblRightDesc;

    public UILabel LblLeftName;

    public UILabel LblRightName;

    private int curLeftIndex;

    private int curRightIndex;

    public UIGrid GridBtnContainer;

    public UISprite RankingMatchGamerHead;

    public UILabel RankingMatchGamerName;

    public UILabel RankingMatchGamerLevel;

    public UILabel RankingMatchFighting;

    public UILabel RankingMatchScore;

    public Transform RankingMatchRewardItem;

    private void Start()
    {
        isClick = false;

        ShowButton();

        if (SpriteLeftTo != null)
        {
            UIEventListener.Get(SpriteLeftTo.gameObject).onClick = OnClickLeftTo;
        }

        if (SpriteRightTo != null)
        {
            UIEventListener.Get(SpriteRightTo.gameObject).onClick = OnClickRightTo;
            GetGoToMenu();
            ChangeGoToUI();
        }

        BattleType type = BattleCache.GetInstance().BattleInfo.Type;
        if (type == BattleType.RankingMatch)
        {
            ShowRankingMatch();
        }
    }

    /// <summary>
    /// Picks two distinct suggestion indices from 0 to 6. Fixed rules come first. A hero of the
    /// local gamer below the gamer's level writes 6 to the left side directly. Upgradable hero
    /// equipment claims 4, and a pet below the gamer's level claims 1 if the pet window is
    /// unlocked; both go to the first free side through SetGoToIndex. The method stops early once
    /// both sides are set. Any side still free is filled at random from l, which drops every
    /// claimed index and every index whose system is locked.
    /// </summary>
    private void GetGoToMenu()
    {
        curLeftIndex = -1;
        curRightIndex = -1;

        List<int> equipHeroIDList = new List<int>();

        BattlePetInfo equipPet = null;

        List<int> l = new List<int>() {0, 1, 2, 3, 4, 5, 6};

        for (int i = 0, len = BattleCache.GetInstance().BattleInfo.GroupList.Count; i < len; i++)
        {
            // Only the local gamer's group is read. If no group matches, the hero list stays empty
            // and equipPet stays null.
            if (BattleCache.GetInstance().BattleInfo.GroupList[i].GamerID == LocalCache.Gamer.GamerID)
            {
                List<BattleHeroInfo> heroInfos = BattleCache.GetInstance().BattleInfo.GroupList[i].HeroInfoList;

                equipPet = BattleCache.GetInstance().BattleInfo.GroupList[i].Pet;

                for (int j = 0, len2 = heroInfos.Count; j < len2; j++)
                {
                    equipHeroIDList.Add(heroInfos[j].HeroID);

                    // Example: at gamer level 30, one hero at level 28 sets the left side to 6.
                    // Further low-level heroes only repeat the same assignment.
                    if (heroInfos[j].Level < LocalCache.Gamer.Level)
                    {
                        curLeftIndex = 6;
                        l.Remove(6);
                    }
                }

                break;
            }
        }

        // Example: with the left side already 6, upgradable equipment makes the right side 4, and
        // the check below returns with 6 and 4.
        if (HeroHelper.IsHeroEquipCanUpgrade(equipHeroIDList))
        {
            SetGoToIndex(4);
            l.Remove(4);
        }

        if (curLeftIndex != -1 && curRightIndex != -1)
        {
            return;
        }

        // A locked pet window removes both 1 and 5 from the pool. While it is unlocked, 5 stays
        // available for the random pick.
        if (!SystemLockHelper.IsSystemLock(SystemType.PetWindow, true))
        {
            if (equipPet != null && equipPet.PetLevel < LocalCache.Gamer.Level)
            {
                SetGoToIndex(1);
                l.Remove(1);
            }
        }
        else
        {
            l.Remove(1);
            l.Remove(5);
        }

        if (curLeftIndex != -1 && curRightIndex != -1)
        {
            return;
        }

        if (SystemLockHelper.IsSystemLock(SystemType.HeroMojing, false))
        {
            l.Remove(3);
        }

        if (SystemLockHelper.IsSystemLock(SystemType.Copy, false))
        {
            l.Remove(2);
        }

        if (SystemLockHelper.IsSystemLock(SystemType.RoomSmithy, false))
        {
            l.Remove(0);
        }

        // Unity's integer Random.Range excludes its upper bound, so any remaining entry can be
        // picked. Removing it keeps the right-side pick different.
        if (curLeftIndex == -1)
        {
            curLeftIndex = l[Random.Range(0, l.Count)];
            l.Remove(curLeftIndex);
        }

        if (curRightIndex == -1)
        {
            curRightIndex = l[Random.Range(0, l.Count)];
        }
    }

    private void SetGoToIndex(int index)
    {
        if (curLeftIndex == -1)
        {
            curLeftIndex = index;
        }
        else if (curRightIndex == -1)
        {
            curRightIndex = index;
        }
    }

    /// <summary>
    /// Indices are zero-based while sprite and text keys start at 1. Index 6 becomes "promote_7",
    /// "Msg_Promote7" and "Msg_PromoteName7".
    /// </summary>
    private void ChangeGoToUI()
    {
        int leftType = curLeftIndex + 1;
        int rightType = curRightIndex + 1;

        SpriteLeftTo.spriteName = "promote_" + leftType;
        SpriteRightTo.spriteName = "promote_" + rightType;

        LblLeftDesc.text = TranslationHelper.Translate("Msg_Promote" + leftType);
        LblRightDesc.text = TranslationHelper.Translate("Msg_Promote" + rightType);

        LblLeftName.text = TranslationHelper.Translate("Msg_PromoteName" + leftType);
        LblRightName.text = TranslationHelper.Translate("Msg_PromoteName" + rightType);
    }

    public void Statistic()
    {
        UIContainer.Instance.StatisticMain.Show(gameObject);
    }

    /// <summary>
    /// The head icon comes from one of the two ranking displays in BattleInfo.Var, chosen by
    /// whether MyRankingMatchGamerDisplay belongs to the local gamer. Name, level and fighting come
    /// from the first group not owned by the local gamer.
    /// </summary>
    private void ShowRankingMatch()
    {
        BattleInfo battleInfo = BattleCache.GetInstance().BattleInfo;

        RankingMatchGamerDisplay gamerData =
            battleInfo.Var.MyRankingMatchGamerDisplay.GamerID.ToString() == LocalCache.Gamer.GamerID
                ? battleInfo.Var.TargetRankingMatchGamerDisplay
                : battleInfo.Var.MyRankingMatchGamerDisplay;

        RankingMatchGamerDisplay enemyData =
            battleInfo.Var.MyRankingMatchGamerDisplay.GamerID.ToString() == LocalCache.Gamer.GamerID
                ? battleInfo.Var.MyRankingMatchGamerDisplay
                : battleInfo.Var.TargetRankingMatchGamerDisplay;

        BattleGroupInfo enemyGroup = battleInfo.GroupList.Find(a => a.GamerID != LocalCache.Gamer.GamerID);

        UIHelper.SetGamerHead(RankingMatchGamerHead, gamerData.HeadIcon);

        RankingMatchGamerName.text = enemyGroup.ControllerName;

        RankingMatchGamerLevel.text = enemyGroup.Level.ToString();

        RankingMatchFighting.text = enemyGroup.Fighting.ToString();

        int score = 0;


        // RankingGameHelper derives the shown score from the gamer's ranking group, both display
        // scores, and whether the battle ended as a draw.
        score = RankingGameHelper.GetLoseScore(LocalCache.Gamer.RankingMatchData.Group, enemyData.Score, gamerData.Score,
            BattleCache.GetInstance().battleResult.Status == BattleResultStatus.Draw);

        RankingMatchScore.text = score.ToString();

        UnityHelper.RemoveAllChildren(RankingMatchRewardItem);

        int point = RankingGameHelper.GetLosePoint(LocalCache.Gamer.RankingMatchData.Group,
            LocalCache.Gamer.RankingMatchData.WeeklyRankingPoint,
            BattleCache.GetInstance().battleResult.Status == BattleResultStatus.Draw);

        // A reward icon is only created for a positive point amount, and it is placed at the
        // reward slot's origin at unit scale.
        if (point > 0)
        {
            Transform go = BattleUIFactory.CreateBattleUI(BattleUIEnum.ItemIcon, Vector3.zero);
            go.parent = RankingMatchRewardItem;
            go.localPosition = Vector3.zero;
            go.localScale = Vector3.one;
            ItemIcon icon = go.GetComponent<ItemIcon>();
            icon.ShowTip = true;
            icon.NeedNum = true;
            icon.SetGameValue(new GameValue(GameValueType.RankingPoint, point));
        }
    }

    /// <summary>
    /// Again is only shown for Campaign and SecretLand battles. The report button, when assigned,
    /// is only shown if reporting is enabled and either a PVP battle is viewed in Record mode or
    /// the battle is a ranking match.
    /// </summary>
    private void ShowButton()
    {
        if (BattleCache.GetInstance().BattleInfo.Type == BattleType.Campaign ||
            BattleCache.GetInstance().BattleInfo.Type == BattleType.SecretLand)
        {
            BtnAgain.SetActive(true);
        }
        else
        {
            BtnAgain.SetActive(false);
        }

        if (BtnReport != null)
        {
            if (!GlobalVar.EnableReport)
            {
                BtnReport.SetActive(false);
            }
            else
            {
                if (BattleCache.GetInstance().IsPVPData && LocalCache.BattleMode == BattleModeEnum.Record)
                {
                    BtnReport.SetActive(true);
                }
                else
                {
                    if (BattleCache.GetInstance().BattleInfo.Type == BattleType.RankingMatch)
                    {
                        BtnReport.SetActive(true);
                    }
                    else
                    {
                        BtnReport.SetActive(false);
                    }
                }
            }
        }

        if (GridBtnContainer != null)
        {
            GridBtnContainer.Reposition();
        }
    }

    /// <summary>
    /// If BattleCache has no LastScene yet, it is filled from LoadManager.LastScene before
    /// BattleAgain is called.
    /// </summary>
    public void Again()
    {
        if (isClick)
        {
            return;
        }

        isClick = true;

        if (string.IsNullOrEmpty(BattleCache.GetInstance().LastScene))
        {
            BattleCache.GetInstance().LastScene = LoadManager.LastScene;
        }

        GameControl.Instance.BattleAgain();
    }

    public void Exit()
    {
        if (isClick)
        {
            return;
        }

        isClick = true;
        GameControl.Instance.ExitGame();
    }

    /// <summary>
    /// Checking isClick before writing ReturnWindowType keeps a late click from overwriting the
    /// value once an exit is under way.
    /// </summary>
    public void OnClickLeftTo(GameObject go)
    {
        if (isClick)
        {
            return;
        }

        BattleCache.GetInstance().ReturnWindowType = curLeftIndex;

        Exit();
    }

    public void OnClickRightTo(GameObject go)
    {
        if (isClick)
        {
            return;
        }

        BattleCache.GetInstance().ReturnWindowType = curRightIndex;

        Exit();
    }

    /// <summary>
    /// Sends the first group whose GamerID differs from the local gamer's, or an empty ID if there
    /// is none. The replay ID is the empty Guid's text unless the battle is viewed in Record mode,
    /// where BattleCache.ReplayID is sent.
    /// </summary>
    public void OnClickReport(GameObject go)
    {
        string enemyID = string.Empty;
        for (int i = 0, len = BattleCache.GetInstance().BattleInfo.GroupList.Count; i < len; i++)
        {
            if (BattleCache.GetInstance().BattleInfo.GroupList[i].GamerID != LocalCache.Gamer.GamerID)
            {
                enemyID = BattleCache.GetInstance().BattleInfo.GroupList[i].GamerID;
                break;
            }
        }

        Transform reportUI = BattleUIFactory.CreateBattleUI(BattleUIEnum.Report, Vector3.zero);
        ReportBattleWindow rwin = reportUI.GetComponent<ReportBattleWindow>();
        string replayID = System.Guid.Empty.ToString();

        if (LocalCache.BattleMode == BattleModeEnum.Record)
        {
            replayID = BattleCache.GetInstance().ReplayID;
        }

        rwin.SetReportInfo(enemyID, replayID);
    }
}
