/*
 * Fills a secret-land detail panel from one of two sources: a single-player slot (SetData) or a
 * guild-boss or multiplayer entry (RenewForMijingSource). Each entry point first calls ResetData,
 * then fills the title, enemy, difficulty, drop list, pet stones, help text and enter button. In
 * the slot path, renewDiffcultData sets currentDiffcultLevel, and the drop list and battle-stone
 * icons read that value afterwards. The arrow buttons move the difficulty up or down, limited by
 * the player's best record. Battle stones may need a server query; the answer comes back through
 * the observer method that Start binds to ClientNotifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using Destiny.Mijing;

public class SecretLandDetailContentNew : MonoBehaviour
{
    public UITable tableTitle;
    public UILabel txtGuildTip;
    public UILabel txtName;
    public UILabel enemyName;
    public EnemyIcon enemyItem;
    public UILabel txtDifficulty;
    public ButtonBase btnLeft;
    public ButtonBase btnRight;
    public UISprite spDiffBG;
    public UILabel txtDescribe;
    public ButtonBase btnReward;
    public List<DropItemIcon> dropItemList;
    public UILabel txtNoPetsTip;
    public UIGrid petGrid;
    public List<GodSkillItem> godIconList;
    public UILabel txtTips;
    public UILabel txtHiScore;
    public GameObject transGuildState;
    public UIGrid gridGuildState;
    public UILabel txtMJProgress;
    public UILabel txtMJMember;
    public UILabel txtMJRemainTime;
    public UILabel txtRemainNum;
    public GameObject goMultipleState;
    public UILabel txtMultipleMember;
    public GameObject goNotNumber;
    public UILabel txtPower;
    public CostValueButton btnEnter;
    public GameObject ReleaseOuter;
    public UILabel ReleaseSpan;
    public UILabel ReleaseLabel;
    /// <summary>
    /// Set by SetData from the slot's activity. RenewForMijingSource reads it for the best-record
    /// lookup but does not set it.
    /// </summary>
    public int MiJingID;
    /// <summary>
    /// Per-panel state. ResetData clears it on every refresh; mDisplay is non-null only after
    /// RenewForMijingSource, and the click handlers use that to choose between the guild/multiple
    /// and single-player paths.
    /// </summary>
    MiJingSource mSource;
    MiJingDisplay mDisplay;
    MiJingHistory mHistory;
    MiJingSlotInfo slotInfo;
    MiJingActivity mMiJingData;
    MiJingBestRecord bestRecord;

    /// <summary>
    /// Difficulty shown in the slot path; -1 until renewDiffcultData runs. ResetData does not clear
    /// it, so it keeps its last value across refreshes.
    /// </summary>
    int currentDiffcultLevel = -1;
    /// <summary>
    /// Countdown value that RenewRemainTime lowers by one on each timer tick; only the guild-boss
    /// path sets it.
    /// </summary>
    int remainTime = -1;
    /// <summary>
    /// Created on first use by RewardListCtx and hidden again by ResetData.
    /// </summary>
    SecretLandRewardListContent _rewardListContent;

    void Start()
    {
        // Binding registers this instance with the notifier so OnStoneBattleFieldQuery receives
        // query results; OnDestroy undoes it.
        ClientNotifier.GetInstance().Bind<SecretLandDetailContentNew>(this);
        txtGuildTip.text = string.Format("（{0}）", TranslationHelper.Translate("Msg_GHMJ"));
        UIEventListener.Get(btnEnter.gameObject).onClick = OnEnterSecretLandClick;
        UIEventListener.Get(btnLeft.gameObject).onClick = OnLeftClcik;
        UIEventListener.Get(btnRight.gameObject).onClick = OnRightClick;
        UIEventListener.Get(btnReward.gameObject).onClick = onDetailClick;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<SecretLandDetailContentNew>(this);
        // The countdown task must be removed here, or the timer could still call RenewRemainTime
        // after the labels are destroyed.
        TimerManager.RemoveTask(RenewRemainTime);
    }

    /// <summary>
    /// Clears the cached data from the previous refresh and stops any countdown, so a guild-boss
    /// timer does not keep ticking after the panel switches to another entry.
    /// </summary>
    void ResetData()
    {
        mSource = null;
        mDisplay = null;
        mHistory = null;
        slotInfo = null;
        mMiJingData = null;
        bestRecord = null;
        TimerManager.RemoveTask(RenewRemainTime);
        if (_rewardListContent != null)
        {
            UnityHelper.SetGOActive(_rewardListContent, false);
        }
    }

    /// <summary>
    /// 展示界面数据
    /// </summary>
    /// <param name="data"></param>
    public void RenewForMijingSource(MiJingDisplay_UI data, int time = -1)
    {
        // Guild-boss and multiplayer path. The boss level is fixed, so the arrows are hidden and
        // the difficulty comes from mDisplay.BossLevel instead of renewDiffcultData. The history
        // record is looked up by UniqueID in the list for the current mode, and the drop list uses
        // renewDropList for Multiple and the guild reward list for the other modes.
        if (data == null) return;
        ResetData();
        transGuildState.SetActive(true);
        txtHiScore.transform.parent.gameObject.SetActive(false);
        ReleaseOuter.SetActive(false);
        goNotNumber.SetActive(false);
        mDisplay = data.Display;
        mSource = data.Source;
        UnityHelper.SetGOActive(txtGuildTip, mDisplay.Mode == MiJingMode.GuildBoss);
        
        // The guild tip label was just shown or hidden, so the title table must reposition to
        // close or open the gap.
        tableTitle.Reposition();

        if (mDisplay.Mode == MiJingMode.Multiple)
        {
            mHistory = LocalCache.Gamer.MiJingData.MultipleHistoryList.Find(t => t.UniqueID == mDisplay.UniqueID);
            renewDropList(mSource);
        }
        else
        {        
            mHistory = LocalCache.Gamer.MiJingData.GuildHistoryList.Find(t => t.UniqueID == mDisplay.UniqueID);
            SetGuildRewoardList();
        }

        // Looks up by the MiJingID field, which holds whatever the last SetData or the inspector
        // put there.
        bestRecord = LocalCache.Gamer.MiJingData.BestRecordList.Find(m => m.MiJingID == MiJingID);

        txtName.text = mSource.Name;
        List<CopyEnemy> copyEnemyList = mSource.EnemyList.Select(t => t.Enemy).ToList();
        SetEnemy(copyEnemyList);
        txtDifficulty.text = mDisplay.BossLevel + TranslationHelper.Translate("Msg_J");
        // A fixed background sprite, because this path has no difficulty steps to map to grades.
        spDiffBG.spriteName = "Grade_4";

        UnityHelper.SetGOActive(btnLeft, false);
        UnityHelper.SetGOActive(btnRight, false);

        txtDescribe.text = mSource.Description;
        SetHelpTxt();
        SetOtherStoneBattle(mSource.TempStoneList);
        if (mDisplay.Mode == MiJingMode.GuildBoss)
        {
            goMultipleState.SetActive(false);
            UnityHelper.SetGOActive(gridGuildState, true);
            // ProgressPercent is a fraction: 0.456 becomes "46" after scaling and "f0" rounding,
            // shown as "46%".
            txtMJProgress.text = (mDisplay.ProgressPercent * 100).ToString("f0") + "%";
            txtMJMember.text = mDisplay.CurrentNumber.ToString();
            // The "/max" suffix is added only when the source defines a positive member limit;
            // otherwise just the current count is shown.
            if (mSource.MemberNumber > 0)
                txtMJMember.text += "/" + mSource.MemberNumber;
            remainTime = time;

            // Calls the countdown once straight away so the label is filled before the first tick.
            // Because the method decrements first, a time of 60 shows 59. The default of -1 makes
            // it clear the text and remove the task on this first call.
            RenewRemainTime();
            TimerManager.AddTask(1, RenewRemainTime);
            if (mSource != null)
            {
                txtPower.text = TranslationHelper.Translate("Msg_SYTZCS");
                // Starts at 1 so that sources without a daily limit (DailyMaxTimes <= 0) still
                // keep the enter button visible.
                var RemainTimes = 1;
                if (mSource.DailyMaxTimes > 0)
                {
                    // Example: a limit of 3 with a history record of 3 daily uses gives 0, which
                    // shows the no-attempts marker and hides the enter button and counter. With no
                    // history record, all 3 remain.
                    RemainTimes = mSource.DailyMaxTimes - (mHistory == null ? 0 : mHistory.DailyTimes);
                    txtPower.text =  RemainTimes + "/" + mSource.DailyMaxTimes;
                }
                else
                {
                    txtPower.text = "Msg_BX";
                }
                if (RemainTimes <= 0)
                {
                    goNotNumber.SetActive(true);
                    UnityHelper.SetGOActive(btnEnter, false);
                    UnityHelper.SetGOActive(txtPower, false);
                }
                else
                {
                    UnityHelper.SetGOActive(btnEnter, true);
                    UnityHelper.SetGOActive(txtPower, true);
                }
            }


            // Children of the state grid may have been toggled above, so it is laid out again.
            gridGuildState.Reposition();

            // Only the first required item is shown as the enter cost. With no required items, the
            // cost widget is hidden and the button is simply enabled.
            var itemList = ItemHelper.ToItemList(mSource.RequireItemList);
            if (itemList != null && itemList.Count > 0)
            {
                btnEnter.SetCostWidgetScale(true);
                btnEnter.RenewBtn(itemList.Get(0));
            }
            else
            {
                btnEnter.SetCostWidgetScale(false);
                btnEnter.SetButtonEnable(true, false);
            }
        }
        else
        {
            UnityHelper.SetGOActive(txtPower, true);
            // Multiplayer recommended power is computed with difficulty 0 and the boss level from
            // the display entry.
            txtPower.text = TranslationHelper.Translate("Msg_TJZL") + " " + UIHelper.SingleAdvanceFighting(0, mSource, mDisplay.BossLevel, mDisplay.Mode);
            goMultipleState.SetActive(true);

            UnityHelper.SetGOActive(gridGuildState, false);
            txtMultipleMember.text = string.Format("{0}/{1}", mDisplay.CurrentNumber, mSource.MemberNumber);
            UnityHelper.SetGOActive(btnEnter, true);
            btnEnter.SetCostWidgetScale(false);
            btnEnter.SetButtonEnable(true, false);
        }
    }

    /// <summary>
    /// 秘境界面数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(MiJingSlotInfo data)
    {
        // Single-player slot path. It shows the best daily score and the remaining tries on the
        // button, chooses a starting difficulty, then lets renewDiffcultData fill the
        // difficulty-dependent parts before the battle stones are drawn.
        if (data == null) return;
        ResetData();
        transGuildState.SetActive(false);
        txtHiScore.transform.parent.gameObject.SetActive(true);
        UnityHelper.SetGOActive(txtGuildTip, false);
        UnityHelper.SetGOActive(btnReward, true);
        goNotNumber.SetActive(false);
        tableTitle.Reposition();
        slotInfo = data;
        
        // Returns with the panel partly reset if the slot has no activity; the fields below stay
        // null.
        if (slotInfo == null || slotInfo.MiJingActivity == null) return;
        MiJingID = slotInfo.MiJingActivity.MiJingID;
        currentDiffcultLevel = -1;
        bestRecord = LocalCache.Gamer.MiJingData.BestRecordList.Find(m => m.MiJingID == MiJingID);
        mMiJingData = slotInfo.MiJingActivity;
        mSource = mMiJingData.Data;
        txtName.text = mSource.Name;

        txtDescribe.text = mSource.Description;
        btnEnter.RenewBtn(GameValueType.Energy, mMiJingData.EnergyCost);
        SetHelpTxt();
        List<CopyEnemy> copyEnemyList = mSource.EnemyList.Select(t => t.Enemy).ToList();
        // Shows an enemy from the full list first; renewDiffcultData replaces it with the
        // difficulty-filtered clones, unless no enemy matches that difficulty.
        SetEnemy(copyEnemyList);
        var dailyRecord = slotInfo.DailyRecordList;
        MiJingMemberScoreRecord score = MijingHelper.GetBestRecord(dailyRecord);
        string stageStr = "0";
        // The score label shows "0" unless the best daily record has a positive score.
        if (score.Score > 0)
            stageStr = score.Score.ToString();
        txtHiScore.text = stageStr;
        var defTryTime = GlobalVar.MiJingTryTimes + TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.MiJingTryTimesIncrease);
        // Once tries have been used, the label includes a count of defTryTime + 1 - TryTimes; for
        // example, a base of 3 with no tech buff and 1 try used gives 3. With no tries used, the
        // plain label is shown.
        btnEnter.Text = slotInfo.TryTimes != 0 ? string.Format("{0}({1})", TranslationHelper.Translate("Msg_TZMJ1"), defTryTime + 1 - slotInfo.TryTimes) : TranslationHelper.Translate("Msg_TZMJ");
        // Starting difficulty: the best record's level, or 0 with no record. It is replaced by the
        // helper's stored difficulty when that is not -1 and below the maximum, and the Treasure
        // type always forces the fixed treasure difficulty.
        var enableDiffLevel = bestRecord != null ? bestRecord.DifficultyLevel : 0;
        var setDifficulty = MijingHelper.GetDifficulty(mSource.MiJingID);
        if (setDifficulty != -1 && setDifficulty < GlobalVar.MaxMijingDifficulty)
        {
            enableDiffLevel = setDifficulty;
        }
        //秘境聚宝盆固定难度999
        if (mSource.Type == MiJingType.Treasure)
            enableDiffLevel = GlobalVar.MiJingTreasureDiffculty;
        renewDiffcultData(enableDiffLevel);

        // The battle-stone table may not be loaded yet. In that case the query is sent and
        // SetStoneBattle runs later from OnStoneBattleFieldQuery. It must run after
        // renewDiffcultData, since it reads currentDiffcultLevel.
        if (LocalCache.MijingBattleFieldTable.Count <= 0)
        {
            ClientHelper.SendRequest(this, GameRequestType.StoneBattleFieldQuery);
        }
        else
        {
            SetStoneBattle();
        }
        btnEnter.SetCostWidgetScale(false);
    }

    /// <summary>
    /// 刷新困难度
    /// </summary>
    /// <param name="difficulty"></param>
    private void renewDiffcultData(int difficulty)
    {
        // Stored first, because renewDropList and SetStoneBattle read this field rather than
        // taking a parameter.
        currentDiffcultLevel = difficulty;

        string difficultyText = UIHelper.GetMiJingDifficultyText(difficulty);
        txtDifficulty.text = difficultyText;
        // Maps the difficulty to one of four grade backgrounds: 0 gives Grade_1, 2 gives Grade_3,
        // and any value above 2 gives Grade_4.
        var diffcultCount = difficulty <= 2 ? difficulty + 1 : 4;
        var diffcultBG = "Grade_" + diffcultCount;
        UIHelper.SetIcon(spDiffBG, diffcultBG, "Grade_1");

        txtPower.text = TranslationHelper.Translate("Msg_TJZL") + " " + UIHelper.SingleAdvanceFighting(currentDiffcultLevel, mSource, -1, MiJingMode.Single);
        if (mSource.Mode == MiJingMode.SingleActivity)
            txtPower.text = TranslationHelper.Translate("Msg_TJZL") + " " + "???";
        int diffLv = SecretLandUIHelper.getDifficultEnemyLv(difficulty, LocalCache.Gamer.Level); //根据难度修正秘境boss等级
        // Keeps only the enemies tagged for this difficulty and clones each one at the adjusted
        // level, so the source data is not changed by the displayed level.
        List<CopyEnemy> copyEnemyList = mSource.EnemyList.Where(e => e.DifficultLevel == difficulty).Select(e => e.Enemy.Clone(diffLv, difficulty)).ToList();
        SetEnemy(copyEnemyList);
        renewDropList(mSource);
        // The left arrow is disabled at 0 and the right arrow at the maximum. Both are hidden
        // entirely at the treasure difficulty, which is a fixed level.
        btnLeft.SetButtonEnable(difficulty > 0, false);
        btnRight.SetButtonEnable(difficulty < GlobalVar.MaxMijingDifficulty, false);
        UnityHelper.SetGOActive(btnLeft, difficulty != GlobalVar.MiJingTreasureDiffculty);
        UnityHelper.SetGOActive(btnRight, difficulty != GlobalVar.MiJingTreasureDiffculty);

        // When this difficulty cannot be challenged yet, the release panel replaces the enter
        // button and the power label.
        var requireCanEnter = MijingHelper.EnableChallengeMiJingDifficulty(MiJingID, difficulty);
        if (!requireCanEnter)
        {
            ReleaseOuter.SetActive(true);
            UnityHelper.SetGOActive(btnEnter, false);
            UnityHelper.SetGOActive(txtPower, false);
        }
        else
        {
            ReleaseOuter.SetActive(false);
            UnityHelper.SetGOActive(btnEnter, true);
            UnityHelper.SetGOActive(txtPower, true);
        }
    }

    /// <summary>
    /// Shows the stones listed on a guild or multiplayer source, one per icon slot in list order;
    /// slots beyond the list are hidden through their parent object.
    /// </summary>
    private void SetOtherStoneBattle(List<PetStone> tempStoneList)
    {
        if (tempStoneList == null || tempStoneList.Count <= 0)
        {
            UnityHelper.SetGOActive(petGrid, false);
            UnityHelper.SetGOActive(txtNoPetsTip, true);
            return;
        }
        else
        {
            UnityHelper.SetGOActive(petGrid, true);
            UnityHelper.SetGOActive(txtNoPetsTip, false);
        }

        var orderList = tempStoneList.Select(t => t.Data).ToList();
        for (int i = 0; i < godIconList.Count; i++)
        {
            var item = godIconList.Get(i);
            if (i < orderList.Count)
            {
                var stone = orderList.Get(i);
                item.SetData(stone);
                item.OnStonePress = OnStonePress;
                item.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                item.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    private void SetStoneBattle()
    {
        // Stone levels start counting from difficulty 13; below that, and at the treasure
        // difficulty, the no-pets tip is shown instead.
        int diffLevel = currentDiffcultLevel - 13; //难度递减
        if (diffLevel < 0 || currentDiffcultLevel == GlobalVar.MiJingTreasureDiffculty)
        {
            UnityHelper.SetGOActive(petGrid, false);
            UnityHelper.SetGOActive(txtNoPetsTip, true);
            return;
        }
        else
        {
            UnityHelper.SetGOActive(petGrid, true);
            UnityHelper.SetGOActive(txtNoPetsTip, false);
        }
        // The Uncommon list supplies the stone kinds, one per icon. Each kind's RootID is then
        // looked up again at the rarity computed for its slot.
        var stoneList = PetUIHelper.GetBattleStoneList(LocalCache.MijingBattleFieldTable, StoneType.Battlefield, Rarity.Uncommon);
        // Example with diffLevel 45: level is floor(45/30)+2 = 3 and remain is floor(45/10)%3 = 1.
        // The slot levels become [3, 3, 2]: slot 1 drops by one only when remain is 0, and slot 2
        // drops when remain is 0 or 1.
        var level = (int)Math.Floor(diffLevel * 1f / 30) + 2;
        var remain = (int)Math.Floor(diffLevel * 1f / 10) % 3;
        int[] level_sk = new int[3];
        level_sk[0] = level;
        level_sk[1] = remain <= 0 ? level - 1 : level;
        level_sk[2] = remain <= 1 ? level - 1 : level;
        // level_sk has three entries, so stoneList must not supply more than three entries for the
        // icons indexed here.
        for (int i = 0; i < godIconList.Count; i++)
        {
            var item = godIconList.Get(i);
            if (stoneList.Count <= i)
            {
                item.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                var lv = level_sk[i];
                // The slot level is used as a rarity value, capped at 4.
                var rank = (Rarity)(lv <= 4 ? lv : 4);
                var list = PetUIHelper.GetBattleStoneList(new List<int> { stoneList.Get(i).RootID }, StoneType.Battlefield, rank);
                if (list != null && list.Count > 0)
                {
                    var stone = list.Get(0);
                    // A stone below Uncommon, for example when a level-1 slot gives a lower
                    // rarity, hides its slot instead of being shown.
                    if (stone != null && stone.Rarity >= Rarity.Uncommon)
                    {
                        item.SetData(stone);
                        item.OnStonePress = OnStonePress;
                        item.transform.parent.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.transform.parent.gameObject.SetActive(false);
                    }
                }
                else
                {
                    item.transform.parent.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Pressing shows the stone tip next to the icon and releasing hides it. An unknown stone ID
    /// returns before either step, so its release does not hide a tip.
    /// </summary>
    private void OnStonePress(int stoneID, int position, GameObject go, bool isPress)
    {
        var stoneSource = SourceCache<StoneSource>.GetSource(stoneID);
        if (stoneSource == null) return;
        if (!isPress)
        {
            Tip.Hide();
            return;
        }
        Tip.ShowStoneTip(stoneSource, false, 0, go, TipPosition.Crosswise, null);
    }

    /// <summary>
    /// Shows one enemy, the one with the highest EliteType. An empty list, or no enemy icon, leaves
    /// the previous enemy in place.
    /// </summary>
    private void SetEnemy(List<CopyEnemy> enemyList)
    {
        if (enemyItem == null || enemyList.Count <= 0) return;
        var sortResult = enemyList.OrderByDescending(t => t.EliteType);
        var copyEnemies = sortResult.FirstOrDefault();
        if (copyEnemies != null)
        {
            enemyItem.SetData(copyEnemies);
            enemyName.text = copyEnemies.MobName;
        }
    }

    /// <summary>
    /// 设置展示的物品列表
    /// </summary>
    /// <param name="source"></param>
    private void renewDropList(MiJingSource source)
    {
        // Chooses one card config and shows the top five drops of its drop group by rarity. A card
        // matches the player's level when both level bounds are 0, or when the level lies inside
        // the inclusive range. Only the first matching card's DropGroupID is used.
        List<MiJingCardConfig> nomalList = new List<MiJingCardConfig>();
        List<ItemDrop_UI> dataSet = new List<ItemDrop_UI>();
        var l = LocalCache.Gamer.Level;
        if (mDisplay == null || mDisplay.Mode != MiJingMode.Multiple)
        {
            // Card tiers by difficulty: 0 uses Copper, 1 and 2 use Copper or Silver, 3 to 52 use
            // Gold or Silver, and higher values use Gold or Blingbling. The treasure difficulty
            // skips this block and is handled below.
            if (currentDiffcultLevel != GlobalVar.MiJingTreasureDiffculty)
            {
                if (currentDiffcultLevel == 0)
                {
                    nomalList = source.CardList.Where(c => c.Type == MiJingCardType.Copper && ((c.LevelMax == 0 && c.LevelMin == 0) || (c.LevelMin <= l && l <= c.LevelMax))).ToList();
                }

                else if (currentDiffcultLevel == 1)
                {
                    nomalList = source.CardList.Where(c => (c.Type == MiJingCardType.Copper || c.Type == MiJingCardType.Silver) && ((c.LevelMax == 0 && c.LevelMin == 0) || (c.LevelMin <= l && l <= c.LevelMax))).ToList();
                }

                else if (currentDiffcultLevel == 2)
                {
                    nomalList = source.CardList.Where(c => (c.Type == MiJingCardType.Copper || c.Type == MiJingCardType.Silver) && ((c.LevelMax == 0 && c.LevelMin == 0) || (c.LevelMin <= l && l <= c.LevelMax))).ToList();
                }

                else if (currentDiffcultLevel >= 3 && currentDiffcultLevel < 53)  //3~52第x级是金版牌和银板牌
                {
                    nomalList = source.CardList.Where(c => (c.Type == MiJingCardType.Gold || c.Type == MiJingCardType.Silver) && ((c.LevelMax == 0 && c.LevelMin == 0) || (c.LevelMin <= l && l <= c.LevelMax))).ToList();
                }
                else //53~x第x级是金版牌和宝石版牌
                {
                    nomalList = source.CardList.Where(c => (c.Type == MiJingCardType.Gold || c.Type == MiJingCardType.Blingbling) && ((c.LevelMax == 0 && c.LevelMin == 0) || (c.LevelMin <= l && l <= c.LevelMax))).ToList();
                }

                if (nomalList.Count > 0)
                {
                    var dropGroupID = nomalList.Get(0).DropGroupID;
                    dataSet = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupID));
                }
                else
                {
                    // If no card matches the tier and level, this falls back to any Blingbling
                    // card, without the level check.
                    nomalList = source.CardList.Where(c => c.Type == MiJingCardType.Blingbling).ToList();
                    if (nomalList.Count > 0)
                    {
                        var dropGroupID = nomalList.Get(0).DropGroupID;
                        dataSet = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupID));
                    }
                }
            }
        }
        if (mDisplay != null && mDisplay.Mode == MiJingMode.Multiple)
        {
            // Multiplayer entries ignore difficulty: a level-matching Copper card is tried first,
            // then any Gold card.
            nomalList = source.CardList.Where(c => c.Type == MiJingCardType.Copper && ((c.LevelMax == 0 && c.LevelMin == 0) || (c.LevelMin <= l && l <= c.LevelMax))).ToList();
            if (nomalList.Count > 0)
            {
                var dropGroupID = nomalList.Get(0).DropGroupID;
                dataSet = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupID));
            }
            else
            {
                nomalList = source.CardList.Where(c => c.Type == MiJingCardType.Gold).ToList();
                if (nomalList.Count > 0)
                {
                    var dropGroupID = nomalList.Get(0).DropGroupID;
                    dataSet = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupID));
                }
            }
        }
        else
        {
            if (currentDiffcultLevel == GlobalVar.MiJingTreasureDiffculty) //聚宝盆
            {
                //32聚宝盆本身特性 所以另加
                if (source.MiJingID == 32)
                {
                    // The three fixed entries are each inserted at the front, so before sorting
                    // they end up in reverse order. The sort below reorders them by rarity, and
                    // entries of equal rarity keep this order.
                    dataSet.Insert(0, new ItemDrop_UI(new ItemDrop { ItemID = 1806, Chance = 6000 }));
                    dataSet.Insert(0, new ItemDrop_UI(new ItemDrop { ItemID = 1805, Chance = 100 }));
                    dataSet.Insert(0, new ItemDrop_UI(new ItemDrop { ItemID = 1736, Chance = 100 }));
                }
                else
                {
                    nomalList = source.CardList.Where(c => c.Type == MiJingCardType.Blingbling && ((c.LevelMax == 0 && c.LevelMin == 0) || (c.LevelMin <= l && l <= c.LevelMax))).ToList();
                    if (nomalList.Count > 0)
                    {
                        var dropGroupID = nomalList.Get(0).DropGroupID;
                        dataSet = ItemDropHelper.GetAllDropUIItemList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupID));
                    }
                }
            }
        }
        // Only the five rarest entries are shown; extra display slots and any slot without a
        // reward are hidden.
        var sortResult = dataSet.OrderByDescending(t => t.Data.Rarity);
        var reward = sortResult.Take(5).ToList();
        var count = dropItemList.Count;
        for (int i = 0; i < count; i++)
        {
            var item = dropItemList.Get(i);
            if (reward.Count > i)
            {
                UnityHelper.SetGOActive(item, true);
                item.SetData(reward.Get(i));
                item.SetTxtNumber();
            }
            else
            {
                UnityHelper.SetGOActive(item, false);
            }
        }
    }

    private void SetGuildRewoardList()
    {
        // Guild rewards are the kill items whose Group equals the displayed boss level, shown by
        // rarity in the same five-slot layout as renewDropList.
        var bossReward = mSource.GuildBossKillItemList.Where(t => t.Group == mDisplay.BossLevel).ToList();
        var sortResult = bossReward.OrderByDescending(t => t.Rarity);
        var reward = sortResult.Take(5).ToList();
        var count = dropItemList.Count;
        for (int i = 0; i < count; i++)
        {
            var item = dropItemList.Get(i);
            if (reward.Count > i)
            {
                UnityHelper.SetGOActive(item, true);
                item.SetData(reward.Get(i));
                item.SetTxtNumber();
            }
            else
            {
                UnityHelper.SetGOActive(item, false);
            }
        }
    }

    private void SetHelpTxt()
    {
        if (mSource == null) return;
        var raidText = mSource.RaidText;
        var helpText = mSource.HelpText;
        // The help text comes first with a trailing newline, then the raid text; either may be
        // missing.
        txtTips.text = !string.IsNullOrEmpty(helpText) ? helpText + "\n" : string.Empty;
        txtTips.text += !string.IsNullOrEmpty(raidText) ? raidText : string.Empty;
        var uiScroll = txtTips.transform.parent.GetComponent<UIScrollView>();
        // Reset once so ShouldMove measures the new text, then pick the pivot: top-anchored if the
        // text overflows and scrolls, centered if it fits. The second reset applies that pivot.
        uiScroll.ResetPosition();
        uiScroll.contentPivot = uiScroll.ShouldMove() ? UIWidget.Pivot.Top : UIWidget.Pivot.Center;
        uiScroll.ResetPosition();
    }


    void RenewRemainTime()
    {
        // Decrements before displaying. At zero or below, the task removes itself and the label is
        // cleared instead of showing a non-positive time.
        remainTime--;
        txtMJRemainTime.text = TimeHelper.GetRemainTimeStr3(remainTime);
        if (remainTime <= 0)
        {
            TimerManager.RemoveTask(RenewRemainTime);
            txtMJRemainTime.text = string.Empty;
        }
    }

    [Observer(GameLogType.StoneBattleFieldQuery)]
    public void OnStoneBattleFieldQuery(GameEvent e)
    {
        // Runs after the battle-field table query answers, drawing stones for the difficulty that
        // was current when the answer arrived.
        SetStoneBattle();
    }

    private void OnEnterSecretLandClick(GameObject go)
    {
        if (mSource == null)
        {
            UIManager.ShowTransMessage(this, "Msg_MijingNotExist");
            return;
        }
        // mDisplay is set only by RenewForMijingSource, so a non-null value means a guild-boss or
        // multiplayer entry. A display in any other mode opens nothing; the single-player path
        // passes the chosen difficulty and the slot's order.
        if (mDisplay != null)
        {
            if (mDisplay.Mode == MiJingMode.GuildBoss)
            {
                WindowManager.OpenWindow(WindowType.Formation, false, FormationType.GuildBossMiJing, mDisplay.MiJingID);
            }
            else if (mDisplay.Mode == MiJingMode.Multiple)
            {
                WindowManager.OpenWindow(WindowType.Formation, false, FormationType.MultiplyMiJing, mDisplay.MiJingID, mDisplay.UniqueID);
            }
        }
        else
        {
            WindowManager.OpenWindow(WindowType.Formation, false, FormationType.SingleMiJing, MiJingID, currentDiffcultLevel, slotInfo.Order);
        }
    }

    private void OnRightClick(GameObject go)
    {
        // Moving up is allowed only while the current level is at most EnableDifficulty. Example:
        // with EnableDifficulty 5, going from 5 to 6 works, but from 6 it stops.
        if (currentDiffcultLevel == GlobalVar.MaxMijingDifficulty) return;
        var enableDiffLevel = bestRecord != null ? bestRecord.EnableDifficulty : 0;
        if (currentDiffcultLevel + 1 > enableDiffLevel + 1) return;
        renewDiffcultData(currentDiffcultLevel + 1);
        // The stones depend on currentDiffcultLevel, so they are redrawn after renewDiffcultData
        // has updated it.
        SetStoneBattle();
    }

    private void OnLeftClcik(GameObject go)
    {
        if (currentDiffcultLevel == 0) return;
        var enableDiffLevel = bestRecord != null ? bestRecord.EnableDifficulty : 0;
        // Example: with EnableDifficulty 5, stepping down from 8 to 7 is refused because 7 is
        // above 6; from 7, stepping down to 6 is allowed.
        if (currentDiffcultLevel - 1 > enableDiffLevel + 1) return;
        renewDiffcultData(currentDiffcultLevel - 1);
        SetStoneBattle();
    }

    private void onDetailClick(GameObject go)
    {
        // The reward list is shown first, then filled for the current mode. Guild bosses pass the
        // boss level, multiplayer passes a fixed value, and the single-player path passes the
        // difficulty being shown.
        UnityHelper.SetGOActive(RewardListCtx, true);
        if (mDisplay != null && mDisplay.Mode == MiJingMode.GuildBoss)
        {
            RewardListCtx.GuildBossRenewData(mSource, mDisplay.BossLevel);
        }
        else if (mDisplay != null && mDisplay.Mode == MiJingMode.Multiple)
        {
            RewardListCtx.RenewData(mSource, -7);
        }
        else
        {
            RewardListCtx.RenewData(mSource, currentDiffcultLevel);
        }
    }

    /// <summary>
    /// Creates the reward list the first time it is needed, from a prefab path as a child of this
    /// panel, and returns the same instance afterwards.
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
}
