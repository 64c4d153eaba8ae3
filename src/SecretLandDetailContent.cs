/*
 * Drives a Unity panel for one secret-land slot, showing its name, energy cost, daily best score
 * and remaining tries, plus a difficulty selector that refreshes recommended fighting power, enemy
 * icons and reward icons. Start wires the buttons. SetData must run before the click handlers can
 * use mMiJingData. SetData picks a starting difficulty and passes it to renewDiffcultData, which
 * records the chosen level and rebuilds the enemy list (renewEnermyList) and the drop list
 * (renewDropList). The left and right buttons step the level through renewDiffcultData, and the
 * enter button starts a team request or opens the formation window using the stored level.
 */
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SecretLandDetailContent : MonoBehaviour
{
    public UILabel NameLabel;
    public ButtonBase EnterBtn;
    public UILabel EnergyCostLabel;
    public UILabel txtDesc;
    public UILabel DifficultyLabel;
    public UILabel txtRecFighting;
    public Transform transEnemyOuter;
    public Transform transItemOuter;
    public List<DropItemIcon> listRewardIcons;

    public ButtonBase LeftBtn;
    public ButtonBase RightBtn;
    public UILabel DailyHighScoreLabel;
    public UILabel DailyTimesLabel;
    public ButtonBase btnRaid;
    public ButtonBase btnDetail;
    public GameObject TipObj;
    public UILabel txtHelp;
    public UILabel txtRaid;
    public UILabel jfSpan;

    public GameObject ReleaseOuter;
    public UILabel ReleaseSpan;
    public UILabel ReleaseLabel;

    public int MiJingID;
    private MiJingSlotInfo slotInfo;
    private MiJingActivity mMiJingData = null;

    private bool isCollapse = true;
    MiJingBestRecord bestRecord;
    public List<EnemyIcon> list_enemy = new List<EnemyIcon>();

    SecretLandRewardListContent _rewardListContent;

    /// <summary>
    /// Built lazily on first read, parented under this transform, and reused by later reads.
    /// </summary>
    private SecretLandRewardListContent RewardListCtx
    {
        get
        {
            if (_rewardListContent == null)
            {
                _rewardListContent = UnityHelper.CreateContent<SecretLandRewardListContent>(this, "UI/Components/SecretLand/SecretLandRewardListContent", transform);
            }

            return _rewardListContent;
        }
    }
    /// <summary>
    /// Stays -1 until renewDiffcultData stores a level; SetData resets it to -1 for each new slot.
    /// </summary>
    private int currentDiffcultLevel = -1;

    private void Start()
    {
        UIEventListener.Get(EnterBtn.gameObject).onClick = OnEnterSecretLandClick;
        UIEventListener.Get(LeftBtn.gameObject).onClick = OnLeftClcik;
        UIEventListener.Get(RightBtn.gameObject).onClick = OnRightClick;
        UIEventListener.Get(btnRaid.gameObject).onClick = onRaidClick;
        UIEventListener.Get(btnDetail.gameObject).onClick = onDetailClick;
        jfSpan.text = TranslationHelper.Translate("Msg_ZGJF");
    }

    public void SetData(MiJingSlotInfo data)
    {
        slotInfo = data;
        MiJingID = data.MiJingActivity.MiJingID;
        currentDiffcultLevel = -1;
        // Null when the gamer has no best record for this ID; the difficulty code then falls back
        // to 0.
        bestRecord = LocalCache.Gamer.MiJingData.BestRecordList.Find(m => m.MiJingID == MiJingID);
        //秘境活动对象
        mMiJingData = data.MiJingActivity;
        //秘境名称
        NameLabel.text = mMiJingData.Data.Name;
        txtDesc.text = mMiJingData.Data.Description;
        //花费活力
        EnergyCostLabel.text = mMiJingData.EnergyCost.ToString();

        // The label stays "0" unless the daily best score is positive, e.g. 1200 at some
        // difficulty shows "1200(difficulty text)".
        MiJingMemberScoreRecord dailyBestRecord = data.DailyRecordList.GetBestRecord();
        string sLabel = "0";
        if (dailyBestRecord.Score > 0)
        {
            sLabel = string.Format("{0}({1})", dailyBestRecord.Score, dailyBestRecord.Difficulty.GetMiJingDifficultyText());
        }
        DailyHighScoreLabel.text = sLabel;

        // val is the base try count plus the technology buff, and val + 1 attempts are allowed in
        // total. With val = 3 and TryTimes = 1, the label shows 3 remaining, and entry stays
        // enabled while TryTimes is 0 to 3.
        int val = GlobalVar.MiJingTryTimes + TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.MiJingTryTimesIncrease, false);
        EnterBtn.Label.text = data.TryTimes == 0 ? TranslationHelper.Translate("Msg_TZMJ") :
            string.Format("{0}({1})", TranslationHelper.Translate("Msg_TZMJ1"), val + 1 - data.TryTimes);

        // Opens at the highest enabled difficulty. Treasure-type lands are forced to the treasure
        // difficulty constant.
        int difficulty = bestRecord != null ? bestRecord.EnableDifficulty : 0;
        if (mMiJingData.Data.Type == MiJingType.Treasure) difficulty = GlobalVar.MiJingTreasureDiffculty;

        //更新显示
        renewDiffcultData(difficulty);

        //根据活力、尝试次数判断是否可以探索
        bool isEnable = GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, mMiJingData.EnergyCost) && data.TryTimes < val + 1;
        // Entry is enabled by energy and tries here. renewDiffcultData separately hides the button
        // by zero scale when the level is locked.
        EnterBtn.SetButtonEnable(isEnable, false, false);
    }

    //根据选择难度，显示信息
    private void renewDiffcultData(int difficulty)
    {
        // This is the one place that stores the selected level, so the drop and enter logic that
        // follows reads the value set here.
        currentDiffcultLevel = difficulty;
        var difficutText = difficulty.GetMiJingDifficultyText();
        var text_color = difficulty.GetDifficultyColor();
        var shadow_color = difficulty.GetDifficultyShadowColor();
        DifficultyLabel.text = difficutText + string.Empty + TranslationHelper.Translate("Msg_ND") + string.Empty;
        DifficultyLabel.color = text_color;
        DifficultyLabel.effectColor = shadow_color;
        //推荐战力
        int fightDiffcult = difficulty == GlobalVar.MiJingTreasureDiffculty ? 0 : difficulty;
        var recomendFighting = mMiJingData.Data.AdvanceFighting.Find(t => t.DifficultyLevel == fightDiffcult);
        // Shows "?????" when no fighting requirement exists for this level.
        txtRecFighting.text = TranslationHelper.Translate("Msg_JYZL") + "：" + (recomendFighting == null ? "?????" : recomendFighting.Require.ToString());
        int diffLv = SecretLandUIHelper.getDifficultEnemyLv(fightDiffcult, LocalCache.Gamer.Level);

        var enemyList = mMiJingData.Data.EnemyList
            .Where(e => e.DifficultLevel == fightDiffcult)
            .Select(e => e.Enemy.Clone(diffLv, difficulty)).ToList();
        renewEnermyList(enemyList);
        renewDropList(mMiJingData.Data);
        // Left is disabled at 0 and right at 4. Both are hidden entirely at the treasure
        // difficulty.
        LeftBtn.SetButtonEnable(difficulty > 0, false, false);
        RightBtn.SetButtonEnable(difficulty < 4, false, false);
        UnityHelper.SetGOActive(LeftBtn, difficulty != GlobalVar.MiJingTreasureDiffculty);
        UnityHelper.SetGOActive(RightBtn, difficulty != GlobalVar.MiJingTreasureDiffculty);

        //判断难度是否可以进入
        bool cando_difficulty = MijingHelper.EnableChallengeMiJingDifficulty(MiJingID, difficulty);
        // For a locked level, the release panel replaces the enter button by swapping scales. Its
        // text names the previous difficulty and the score needed to unlock this one.
        if (!cando_difficulty)
        {
            ReleaseOuter.transform.localScale = Vector3.one;
            EnterBtn.transform.localScale = Vector3.zero;

            ReleaseSpan.text = string.Format(TranslationHelper.Translate("Msg_JSMOUNDXY"), difficulty.GetMiJingDifficultyText());
            ReleaseLabel.text = string.Format(TranslationHelper.Translate("Msg_MOUNDMOUF"),
                (difficulty - 1).GetMiJingDifficultyText(),
              MijingHelper.GetDifficultyReleaseScore(difficulty));
        }
        else
        {
            ReleaseOuter.transform.localScale = Vector3.zero;
            EnterBtn.transform.localScale = Vector3.one;
        }
    }

    //构造怪物列表
    private void renewEnermyList(List<CopyEnemy> enemyList)
    {
        // Enemies are ordered by ascending EliteType so icons appear in that order.
        enemyList = enemyList.OrderBy(t => t.EliteType).ToList();

        // Hands the existing icon pool and _getCopyEnemyIcon as the factory to ReShow, then
        // repositions the table so the layout matches the new count.
        UnityHelper.ReShow<EnemyIcon, CopyEnemy>(list_enemy, enemyList, _getCopyEnemyIcon);
        UnityHelper.RepositionUITable(transEnemyOuter.gameObject);
    }

    //构造奖励列表
    private void renewDropList(MiJingSource source)
    {
        var listCard = new List<MiJingCardConfig>();
        var listItem = new List<ItemDrop_UI>();

        // Card types by level are: 0 Copper; 1 and 2 Copper or Silver; 3 Gold or Silver; 4 Gold or
        // Blingbling. A card with LevelMin and LevelMax both 0 has no level limit. Otherwise the
        // gamer level must fall in the inclusive range, e.g. 10 to 20 accepts level 15. Any other
        // level leaves listCard empty.
        if (currentDiffcultLevel != GlobalVar.MiJingTreasureDiffculty)
        {
            switch (currentDiffcultLevel)
            {
                case 0:
                    listCard = source.CardList
                        .Where(c => (c.Type == MiJingCardType.Copper)
                        && (c.LevelMax == 0 && c.LevelMin == 0 || (c.LevelMin <= LocalCache.Gamer.Level && LocalCache.Gamer.Level <= c.LevelMax)))
                        .ToList();
                    break;
                case 1:
                    listCard = source.CardList
                        .Where(c => (c.Type == MiJingCardType.Copper || c.Type == MiJingCardType.Silver)
                        && (c.LevelMax == 0 && c.LevelMin == 0 || (c.LevelMin <= LocalCache.Gamer.Level && LocalCache.Gamer.Level <= c.LevelMax)))
                        .ToList();
                    break;
                case 2:
                    listCard = source.CardList
                        .Where(c => (c.Type == MiJingCardType.Copper || c.Type == MiJingCardType.Silver)
                        && (c.LevelMax == 0 && c.LevelMin == 0 || (c.LevelMin <= LocalCache.Gamer.Level && LocalCache.Gamer.Level <= c.LevelMax)))
                        .ToList();
                    break;
                case 3:
                    listCard = source.CardList
                        .Where(c => (c.Type == MiJingCardType.Gold || c.Type == MiJingCardType.Silver)
                        && (c.LevelMax == 0 && c.LevelMin == 0 || (c.LevelMin <= LocalCache.Gamer.Level && LocalCache.Gamer.Level <= c.LevelMax)))
                        .ToList();
                    break;
                case 4:
                    listCard = source.CardList
                        .Where(c => (c.Type == MiJingCardType.Gold || c.Type == MiJingCardType.Blingbling)
                        && (c.LevelMax == 0 && c.LevelMin == 0 || (c.LevelMin <= LocalCache.Gamer.Level && LocalCache.Gamer.Level <= c.LevelMax)))
                        .ToList();
                    break;
            }
            // Only the first matching card's drop group feeds the reward list.
            if (listCard.Count > 0)
            {
                var dropGroupId = listCard.Get(0).DropGroupID;
                listItem = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupId));
            }
            else
            {
                // Fallback takes Blingbling cards with no level filter. If there are none,
                // listItem stays empty and every reward icon is hidden below.
                listCard = source.CardList
                        .Where(c => c.Type == MiJingCardType.Blingbling)
                        .ToList();
                if (listCard.Count > 0)
                {
                    var dropGroupId = listCard.Get(0).DropGroupID;
                    listItem = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupId));
                }
            }
        }
        else //无极秘境hardcore
        {
            // The treasure difficulty uses these three fixed drops instead of card drop groups.
            // The later rarity sort decides their display order.
            listItem.Insert(0, new ItemDrop_UI(new ItemDrop() { ItemID = 1806, Chance = 6000 }));
            listItem.Insert(0, new ItemDrop_UI(new ItemDrop() { ItemID = 1805, Chance = 100 }));
            listItem.Insert(0, new ItemDrop_UI(new ItemDrop() { ItemID = 1736, Chance = 100 }));
        }

        //奖励列表排序
        var listShow = listItem.OrderByDescending(t => t.Data.Rarity).Take(5).ToList();

        // The top five drops by rarity fill the icons in order, and unused icons are deactivated.
        // If there are fewer than five icons, the extra drops are not shown.
        int count = listRewardIcons.Count;
        for (int i = 0; i < count; i++)
        {
            var icon = listRewardIcons.Get(i);
            if (listShow.Count > i)
            {
                UnityHelper.SetGOActive(icon, true);
                icon.SetData(listShow.Get(i));
                icon.SetTxtNumber();
            }
            else
            {
                UnityHelper.SetGOActive(icon, false);
            }
        }
    }

    //进入秘境点击（通过一层道路的按钮，传递进入秘境信息）
    private void OnEnterSecretLandClick(GameObject go)
    {
        // Guards against a click before SetData has supplied an activity.
        if (mMiJingData == null) 
        { 
            UIManager.ShowTransMessage(this, "Msg_MijingNotExist", false); 
            return; 
        }

        // Multi-member lands send a team-create request with the selected difficulty.
        // Single-member lands open the formation window, which also needs the slot order.
        if (mMiJingData.Data.MemberNumber > 1)
            ClientHelper.SendRequest(this, GameRequestType.TeamCreate, 1, MiJingID, currentDiffcultLevel);
        else
            WindowManager.OpenWindow(WindowType.Formation, false, FormationType.SingleMiJing, MiJingID, currentDiffcultLevel, slotInfo.Order);
    }

    //难度向右点击
    private void OnRightClick(GameObject go)
    {
        // The selector may move one step past the enabled difficulty. With EnableDifficulty 1,
        // moving from 2 to 3 is refused because 3 > 2. The extra locked step is shown through the
        // release panel rather than entered.
        if (currentDiffcultLevel == (int)MiJingDifficulty.Disater)
            return;
        int cando_diff = bestRecord != null ? bestRecord.EnableDifficulty : 0;
        if (currentDiffcultLevel + 1 > cando_diff + 1)
            return;
        renewDiffcultData(currentDiffcultLevel + 1);
    }

    //难度向左点击
    private void OnLeftClcik(GameObject go)
    {
        // Stops at Simple. Otherwise the same cap of enabled difficulty + 1 is checked against the
        // lower level before refreshing.
        if (currentDiffcultLevel == (int)MiJingDifficulty.Simple)
            return;

        int cando_diff = bestRecord != null ? bestRecord.EnableDifficulty : 0;
        if (currentDiffcultLevel - 1 > cando_diff + 1)
            return;
        renewDiffcultData(currentDiffcultLevel - 1);
    }

    //折叠箭头点击
    void OnArrowClick(GameObject go)
    {
    }

    //Raid提示
    void onRaidClick(GameObject go)
    {
        // Each click toggles the tip panel and refills both texts, using "?????" for empty ones.
        if (mMiJingData == null) return;
        bool isActive = TipObj.activeSelf;
        UnityHelper.SetGOActive(TipObj, !isActive);
        var raid = mMiJingData.Data.RaidText;
        var tips = mMiJingData.Data.HelpText;
        txtHelp.text = !string.IsNullOrEmpty(tips) ? tips : "?????";
        txtRaid.text = !string.IsNullOrEmpty(raid) ? raid : "?????";
    }

    /// <summary>
    /// The reward list is refreshed with the current difficulty, so it follows the last level
    /// chosen through renewDiffcultData.
    /// </summary>
    void onDetailClick(GameObject go)
    {
        UnityHelper.SetGOActive(RewardListCtx, true);
        RewardListCtx.RenewData(mMiJingData.Data, currentDiffcultLevel);
    }

    //生成敌人的实例
    private EnemyIcon _getCopyEnemyIcon(int index)
    {
        // When the pool has no icon at this index, an EnemyItem prefab is created under
        // transEnemyOuter at zero local position and unit scale, and its EnemyIcon is returned.
        EnemyIcon enemyIcon = UnityHelper.GetOrCreateNewComponent<EnemyIcon>(list_enemy, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Copy/EnemyItem", 0f, 0f, 0f);
            go.transform.parent = transEnemyOuter;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            return go.GetComponent<EnemyIcon>();
        });

        return enemyIcon;
    }
}
