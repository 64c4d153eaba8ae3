/*
 * Drives a panel that shows one copy by ID: its name, stars, description, enemies, drops, daily
 * attempts and energy costs, and which of the enter, reset and sweep buttons can be used.
 * RenewData is the entry point from outside; it calls RenewCopyDetail, which reloads the
 * CopySource and the player's CopyHistory and redraws every section, and it also sets up the
 * comment button. Button handlers re-read the source through the stored CopyID, check stars,
 * attempts and energy, and then send server requests. The observer methods, bound to
 * ClientNotifier while the panel is enabled, redraw the panel when server events arrive. The sweep
 * result panel and the comment list are created on first access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class CopyDetailContent : EffectAnimator
{
    public UILabel CopyNameLabel;
    public List<UISprite> StartList;
    public UILabel DescriptionLabel;
    public GameObject RemainTimesOuter;
    public UILabel RemainTimesLabel;

    public ButtonBase AutoOneBtn;
    public UILabel TxtCostOne;
    public ButtonBase AutoThreeBtn;
    public UILabel TxtCostThree;

    public GameObject EnterBtn;
    public UILabel TxtCostEnter;
    public GameObject ResetBtn;

    public Transform EnemyOuter;
    public UIScrollView enemyScroller;
    public Transform DropItemOuter;

    public ButtonBase btnComment;

    /// <summary>
    /// Set by RenewCopyDetail; most handlers and observers reload the source through this ID
    /// instead of using the cached copySource.
    /// </summary>
    [HideInInspector]
    public int CopyID;
    /// <summary>
    /// Cached by RenewCopyDetail and left null when the ID has no source; RenewData then hides the
    /// comment button.
    /// </summary>
    private CopySource copySource;
    private CopySweepContent _copySweepContent;
    private CommentListContent _commentList;

    /// <summary>
    /// Icon lists given both to UnityHelper.ReShow and to the create callbacks, which receive an
    /// index into them.
    /// </summary>
    private List<EnemyIcon> list_enemy = new List<EnemyIcon>();
    private List<DropItemIcon> list_drop = new List<DropItemIcon>();

    private void Start()
    {
        UIEventListener.Get(AutoOneBtn.gameObject).onClick = OnAutoOneClick;
        UIEventListener.Get(AutoThreeBtn.gameObject).onClick = OnAutoThreeClick;
        UIEventListener.Get(EnterBtn).onClick = OnEnterCopyClick;
        UIEventListener.Get(ResetBtn).onClick = OnResetClick;
        UIEventListener.Get(btnComment.gameObject).onClick = onCommentClick;
        // Reading SweepContent here creates the sweep panel, so it exists but stays hidden until
        // the first sweep result arrives.
        UnityHelper.SetGOActive(SweepContent, false);
    }

    void OnDestroy()
    {
        // Clears the static UIManager reference to this panel when it is destroyed.
        UIManager.CopyDetailCtx = null;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // While bound, the [Observer] methods below receive events; OnDisable unbinds them and
        // restores the window type.
        ClientNotifier.GetInstance().Bind(this);
        LocalCache.WinType = InterfaceType.CopyDetailContent;
    }

    protected override void OnDisable()
    {
        ClientNotifier.GetInstance().Unbind(this);
        LocalCache.WinType = InterfaceType.CopyWindow;
        base.OnDisable();

        // A sweep result that is still open is hidden when the panel is disabled.
        if (_copySweepContent != null)
        {
            UnityHelper.SetGOActive(_copySweepContent, false);
        }
    }

    #region content

    public void RenewData(int copyID)
    {
        // Full refresh used when switching copies; observers call RenewCopyDetail alone, so they
        // neither close the sweep panel nor re-query comments.
        RenewCopyDetail(copyID);

        //临时添加，切换时关闭扫荡面板
        if (_copySweepContent != null)
        {
            UnityHelper.SetGOActive(_copySweepContent, false);
        }
        //临时添加，切换时关闭扫荡面板

        //刷新评论
        if (copySource != null && copySource.CopyLevel == 1)
        {
            // Comments apply only to copies with CopyLevel 1. The comment count is requested, the
            // count label is pointed at this ID, and the button shows only if the comment system
            // is open.
            ClientHelper.SendRequest(this,GameRequestType.QueryCommentNumber,4,copyID);
            btnComment.txtNum.GetComponent<CommentNumLabel>().SourceID = copyID;

            UnityHelper.SetGOActive(btnComment,GlobalVar.IsSystemCommentOpen);
        }
        else
        {
            UnityHelper.SetGOActive(btnComment,false);
        }
    }

    //只刷新数据，不重置界面
    public void RenewCopyDetail(int copyID)
    {
        // CopyID is stored before the null check, so handlers use the new ID even when its source
        // is missing; in that case nothing is redrawn.
        CopyID = copyID;
        copySource = SourceCache<CopySource>.GetSource(copyID);
        if (copySource == null)
        {
            return;
        }
        // History is looked up by RootID rather than by the copy's own ID, so copies that share a
        // root share stars and attempt counts.
        CopyHistory copyHistory = CopyHelper.GetCopyHistory(copySource.RootID);

        renewCopyName(copySource.Name);
        renewStar(copyHistory);
        renewDescription(copySource.Description);
        renewEnermyList(copySource.EnemyList);
        renewDropList(copySource.DropItemList);
        renewChallengeTimes(copyHistory, copySource);
        renewButtonStatus(copyHistory, copySource);
        SetCostEnergy(copySource);
    }

    private void renewCopyName(string copyName)
    {
        CopyNameLabel.text = copyName;
    }

    private void renewStar(CopyHistory copyHistory)
    {
        // No history counts as zero stars. Sprite i shows when i < starLevel, so StarLevel 2 shows
        // sprites 0 and 1. StartList must hold at least three sprites.
        int starLevel = (copyHistory != null) ? copyHistory.StarLevel : 0;
        for (int i = 0; i < 3; i++)
        {
            UISprite startSprite = StartList[i];
            NGUITools.SetActive(startSprite.gameObject, i < starLevel);
        }
    }

    private void renewDescription(string description)
    {
        DescriptionLabel.text = description;
    }

    private void renewChallengeTimes(CopyHistory copyHistory, CopySource copySource)
    {
        // A DailyTimes of zero or less hides the attempts row, and the sweep button labels keep
        // their previous text.
        if (copySource.DailyTimes <= 0)
        {
            NGUITools.SetActive(RemainTimesOuter, false);
            return;
        }
        int maxTimes = copySource.DailyTimes;
        // Remaining is max(0, DailyTimes - DailyWinTimes). For example, DailyTimes 3 with 5 wins
        // shows 0/3, and no history shows 3/3.
        int remainTimes = (copyHistory != null) ? Mathf.Max(0, maxTimes - copyHistory.DailyWinTimes) : maxTimes;
        RemainTimesLabel.text = string.Format("{0}/{1}", remainTimes, maxTimes);

        AutoOneBtn.Label.text = string.Format(TranslationHelper.Translate("Msg_SDFBCS"), 1);
        // The multi-sweep label uses DailyTimes, which matches the count OnAutoThreeClick sweeps,
        // so it is not always three.
        AutoThreeBtn.Label.text = string.Format(TranslationHelper.Translate("Msg_SDFBCS"), maxTimes);
        NGUITools.SetActive(RemainTimesOuter, true);
    }

    private void renewEnermyList(List<CopyEnemy> enemyList)
    {
        UnityHelper.ReShow(list_enemy, enemyList, _getCopyEnemyIcon);
        UnityHelper.RepositionUITable(EnemyOuter.gameObject);
        // The scroll view is switched off and back on after the table repositions, which re-runs
        // its enable logic against the new layout.
        UnityHelper.SetGOActive(enemyScroller, false);
        UnityHelper.SetGOActive(enemyScroller, true);
    }

    private void renewDropList(List<int> itemIDList)
    {
        List<CopyDropActivity> acticityList = ActivityUIHelper.GetCopyActivityDropList();
        int count = acticityList.Count;
        // Sums AddChanceRatio over hero-fragment activities that apply to this copy; an activity
        // applies if any of its CopyID entries is 0 or equals CopyID. For example, two matching
        // activities of 20 and 30 give 50.
        int addRatio = 0;
        for (int i = 0; i < count; i++)
        {
            CopyDropActivity activity = acticityList.Get(i);
            if (!activity.CopyID.Has(c => c == 0 || c == CopyID))
            {
                continue;
            }

            if (activity.Type == CopyDropActivityType.HeroFragmentChance ||
                activity.Type == CopyDropActivityType.HeroFragmentNumberRatio)
            {
                addRatio += activity.AddChanceRatio;
            }
        }

        //展示10个，按品质排列，这里为了计算加成，所以生成这些临时数据。
        List<Item> dropItem = itemIDList.Select(i => new Item(i, 0)).Take(10).ToList();
        // Take runs before the sort, so only the first 10 IDs in source order are ranked by
        // rarity; a rarer item past position 10 is never shown.
        dropItem = dropItem.OrderByDescending(t => t.Data.Rarity).ToList();
        count = dropItem.Count;
        List<ItemDrop_UI> dropList = new List<ItemDrop_UI>();
        for (int i = 0; i < count; i++)
        {
            Item item = dropItem.Get(i);
            ItemDrop_UI itemDrop = new ItemDrop_UI(item);
            // Only hero fragments carry the summed bonus, which DropItemIcon shows as a flag.
            if (item.Data.Type == ItemType.HeroFragment)
            {
                itemDrop.actChanceRatio = addRatio;
            }
            dropList.Add(itemDrop);
        }

        //按额外几率从大到小
        dropList = dropList.OrderByDescending(t => t.actChanceRatio).ToList();
        // OrderByDescending is stable, so boosted fragments move to the front and each group keeps
        // its rarity order.
        UnityHelper.ReShow(list_drop, dropList, _getCopyItemDropIcon);
        UnityHelper.RepositionUITable(DropItemOuter.gameObject);
    }

    /// <summary>
    /// A cost label turns red when current energy can't cover it. The multi-sweep cost is the cost
    /// of one run times DailyTimes, so 6 energy with DailyTimes 3 shows 18.
    /// </summary>
    private void SetCostEnergy(CopySource copySource)
    {
        int energyCost = CopyHelper.GetCopyEnergyCost(copySource);
        int remainTimes = copySource.DailyTimes;
        TxtCostOne.text = energyCost.ToString();
        TxtCostOne.color = (energyCost > LocalCache.Gamer.Energy) ? Color.red : Color.white;
        TxtCostThree.text = (energyCost * remainTimes).ToString();
        TxtCostThree.color = (energyCost * remainTimes > LocalCache.Gamer.Energy) ? Color.red : Color.white;
        TxtCostEnter.text = energyCost.ToString();
        TxtCostEnter.color = (energyCost > LocalCache.Gamer.Energy) ? Color.red : Color.white;
    }

    /// <summary>
    /// Enter and Reset swap places. When attempts remain, or DailyTimes is zero or less, Enter is
    /// scaled to one and Reset to zero; otherwise the reverse. Scaling hides a button while its
    /// GameObject stays active.
    /// </summary>
    private void renewButtonStatus(CopyHistory copyHistory, CopySource copySource)
    {
        int energyCost = CopyHelper.GetCopyEnergyCost(copySource);
        int remainTimes = copySource.DailyTimes;
        int dailyRemainTimes = (copyHistory != null)
                                   ? Mathf.Max(0, remainTimes - copyHistory.DailyWinTimes)
                                   : remainTimes;
        int star = (copyHistory == null) ? 0 : copyHistory.StarLevel;

        // Entering needs energy for one run and, where a daily limit applies, at least one
        // remaining attempt.
        bool canEnter = energyCost <= LocalCache.Gamer.Energy && (remainTimes <= 0 || !(dailyRemainTimes < 1));
        // A single sweep also needs sweeping unlocked and a three-star clear.
        bool canAutoOne = !SystemLockHelper.IsSystemLock(SystemType.CopySweep) && energyCost <= LocalCache.Gamer.Energy &&
                          star >= 3 && (remainTimes <= 0 || !(dailyRemainTimes < 1));
        // A multi-sweep needs energy for DailyTimes runs and the whole daily allowance unused. For
        // example, DailyTimes 3 with 1 win leaves 2 < 3, so the button is disabled.
        bool canAutoThree = !SystemLockHelper.IsSystemLock(SystemType.CopySweep) &&
                            energyCost*remainTimes <= LocalCache.Gamer.Energy &&
                            (remainTimes <= 0 || dailyRemainTimes >= remainTimes) && !(star < 3);
        bool hasReset = copySource.DailyTimes <= 0 || !(dailyRemainTimes < 1);
        bool needReset = !hasReset;

        var buyCopyNumber = copyHistory != null ? copyHistory.DailyBuyTimes : 0;
        // Reset needs existing history and fewer purchases today than the daily maximum.
        bool canReset = copyHistory != null && buyCopyNumber < CopyHelper.GetMaxDailyResetCopyTimes();

        UIHelper.SetButtonEnable(AutoOneBtn.gameObject, canAutoOne);
        UIHelper.SetButtonEnable(AutoThreeBtn.gameObject, canAutoThree);

        if (hasReset)
        {
            EnterBtn.transform.localScale = Vector3.one;
            UIHelper.SetButtonEnable(EnterBtn, canEnter);
        }
        else
        {
            EnterBtn.transform.localScale = Vector3.zero;
        }

        if (needReset)
        {
            ResetBtn.transform.localScale = Vector3.one;
            UIHelper.SetButtonEnable(ResetBtn, canReset);
        }
        else
        {
            ResetBtn.transform.localScale = Vector3.zero;
        }
    }

    #endregion

    #region button command

    private void OnAutoOneClick(GameObject go)
    {
        _tryAuto(1);
    }

    private void OnAutoThreeClick(GameObject go)
    {
        // Sweeps DailyTimes runs when a daily limit exists, otherwise three.
        _tryAuto(copySource != null && copySource.DailyTimes > 0 ? copySource.DailyTimes : 3);
    }

    /// <summary>
    /// Checks run in this order: system lock, stars, attempts, energy, count. The first one that
    /// fails shows a message or opens a purchase window and stops.
    /// </summary>
    private void _tryAuto(int times)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.CopySweep, true))
        {
            return;
        }

        CopySource copySource = SourceCache<CopySource>.GetSource(CopyID);
        if (copySource == null)
        {
            return;
        }
        CopyHistory copyHistory = CopyHelper.GetCopyHistory(copySource.RootID);

        // Sweeping needs a three-star clear; no history counts as not cleared.
        if (copyHistory == null || copyHistory.StarLevel < 3)
        {
            UIManager.ShowFixedMessage(this, TranslationHelper.Translate("Msg_CopyNeed3StarToSweep"));
            return;
        }

        int energyCost = CopyHelper.GetCopyEnergyCost(copySource);
        // Total energy is the cost of one run times the number of sweeps.
        energyCost *= times;

        int maxTimes = copySource.DailyTimes;
        int remainTimes = Mathf.Max(0, maxTimes - copyHistory.DailyWinTimes);

        int maxResetTimes = CopyHelper.GetMaxDailyResetCopyTimes();
        int resetTimes = maxResetTimes - copyHistory.DailyBuyTimes;
        bool isCostReady = GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, energyCost);

        // With no attempts and no resets left, only a message is shown. With no attempts but
        // resets left, control passes to the reset flow instead of sweeping.
        if (remainTimes == 0 && resetTimes == 0)
        {
            UIManager.ShowTransMessage(this, "Msg_CopyRestTimesUseOut");
            return;
        }

        if (remainTimes == 0)
        {
            OnResetClick(null);
            return;
        }

        if (!isCostReady)
        {
            // Opens the energy purchase window if energy can still be bought; otherwise shows only
            // a message.
            if (GamerHelper.HasBuyEnergyTimes(LocalCache.Gamer))
            {
                UIManager.OpenBuyEnergy();

            }
            else
            {
                UIManager.ShowTransMessage(this, "Msg_GamerEnergyNotEnough");
            }
            return;
        }
        //不能挑战的副本不能进行扫荡，比如每日副本的每天次数为0，正常副本次数很大时就认为没有限制。
        if (copySource.DailyTimes > 0 && remainTimes < times)
        {
            // For example, DailyTimes 3 with 2 remaining rejects a three-run sweep.
            UIManager.ShowTransMessage(this, "Msg_SweepError1");
            return;
        }

        // Sends RootID, not CopyID, to the server.
        AutoFinish(copySource.RootID, times);
    }

    /// <summary>
    /// With attempts and enough energy, opens the formation window for this copy and closes the
    /// panel; with no attempts left, goes to the reset flow.
    /// </summary>
    private void OnEnterCopyClick(GameObject go)
    {
        CopySource copySource = SourceCache<CopySource>.GetSource(CopyID);
        if (copySource == null)
        {
            return;
        }
        CopyHistory copyHistory = CopyHelper.GetCopyHistory(copySource.RootID);
        int maxTimes = copySource.DailyTimes;
        int remainTimes = (copyHistory != null) ? Mathf.Max(0, maxTimes - copyHistory.DailyWinTimes) : maxTimes;
        int resetTimes = (copyHistory != null) ? copyHistory.DailyBuyTimes : 0;
        if (remainTimes > 0)
        {
            int energyCost = CopyHelper.GetCopyEnergyCost(copySource);
            bool isCostReady = energyCost <= LocalCache.Gamer.Energy;
            if (!isCostReady)
            {
                if (GamerHelper.HasBuyEnergyTimes(LocalCache.Gamer))
                {
                    UIManager.OpenBuyEnergy();
                }
                else
                {
                    UIManager.ShowTransMessage(this, "Msg_GamerEnergyNotEnough");
                }
                return;
            }
            WindowManager.OpenFormationWindow(WindowType.Formation,false,FormationType.Copy,CopyID);
            this.Close();
        }
        else
        {
            OnResetClick(null);
        }
    }

    /// <summary>
    /// Shared by the reset button and the enter and sweep handlers, which pass null. Refuses while
    /// attempts remain, warns at the daily purchase cap, opens the currency shop when the cost
    /// can't be paid, and otherwise asks for confirmation.
    /// </summary>
    private void OnResetClick(GameObject go = null)
    {
        CopySource copySource = SourceCache<CopySource>.GetSource(CopyID);
        if (copySource == null)
        {
            return;
        }
        int maxTimes = copySource.DailyTimes;
        CopyHistory copyHistory = CopyHelper.GetCopyHistory(copySource.RootID);
        int buyCopyNumber = (copyHistory != null) ? copyHistory.DailyBuyTimes : 0;
        int remainTimes = (copyHistory != null) ? Mathf.Max(0, maxTimes - copyHistory.DailyWinTimes) : maxTimes;
        if (remainTimes > 0)
        {
            UIManager.ShowTransMessage(this, "Msg_NoNeedReset");
            return;
        }

        int maxBuyTimes = CopyHelper.GetMaxDailyResetCopyTimes();
        // Purchases left today: a cap of 3 with 1 bought gives 2. This value appears in both the
        // cap warning and the confirmation text, and no history gives 0.
        var remainBuyTimes = copyHistory != null ? Mathf.Max(0, maxBuyTimes - copyHistory.DailyBuyTimes) : 0;

        if (buyCopyNumber >= maxBuyTimes)
        {
            var str = string.Format(TranslationHelper.Translate("Msg_CostRMBRestTimes"),remainBuyTimes,maxBuyTimes);
            Alert.Show(TranslationHelper.Translate("Msg_Alert_Copy"), str);    
            return;
        }

        int buyTime = copyHistory == null ? 0 : copyHistory.DailyBuyTimes;
        // The cost depends on how many resets were already bought today.
        int cost = CopyUIHelper.GetCopyResetCost(copySource, buyTime);
        string text = string.Format(TranslationHelper.Translate("Msg_CopyReset1"),remainBuyTimes,maxBuyTimes);
        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, cost))
        {
            UIManager.OpenRMBShop();
            return;
        }
        // The reset request is sent only after the player confirms.
        Confirm.Show(TranslationHelper.Translate("Msg_Alert_Copy"), text, GameValueType.RMB, cost, () => { ResetCopy(CopyID); });
    }

    private void onCommentClick(GameObject go)
    {
        // Activating first creates and shows the list before it loads the copy's comments.
        UnityHelper.SetGOActive(CommentList,true);
        CommentList.RenewData(CommentType.Copy,CopyID);
    }
    #endregion

    #region internal functions

    public void QueryCopyHistory()
    {
        ClientHelper.SendRequest(this, GameRequestType.CopyQuery);
    }

    public void AutoFinish(int copyID, int times)
    {
        ClientHelper.SendRequest(this, GameRequestType.CopyAutoFinish, new object[] { copyID, times });
        // Both sweep buttons stay disabled until OnCopyAuto or OnFail re-enables them.
        AutoOneBtn.SetDisEnable(true);
        AutoThreeBtn.SetDisEnable(true);
    }

    public void ResetCopy(int copyID)
    {
        ClientHelper.SendRequest(this, GameRequestType.CopyReset, new object[] { copyID });
    }

    #endregion

    #region observers

    [Observer(GameLogType.CopyHistoryQuery)]
    public void CopyHistoryQuery(GameEvent evt)
    {
        // Redraws the stored copy only while the panel is active and enabled.
        if (!isActiveAndEnabled)
        {
            return;
        }
        RenewCopyDetail(CopyID);
    }

    [Observer(GameLogType.CopyRenewHistory)]
    public void OnCopyHistoryRenew(GameEvent evt)
    {
        // Redraws the copy the event names, and that ID becomes the current CopyID.
        int copyID = (int)evt.getArgs()[0];
        RenewCopyDetail(copyID);
    }

    [Observer(GameLogType.CopyAuto)]
    public void OnCopyAuto(GameEvent evt)
    {
        // The event args are the drop list followed by a copy ID. The sweep panel shows the drops,
        // the detail is redrawn, and the sweep buttons are re-enabled.
        List<CopyAutoDrop> drop = (List<CopyAutoDrop>)evt.getArgs()[0];
        int copyID = (int)evt.getArgs()[1];
        UnityHelper.SetGOActive(SweepContent, true);
        SweepContent.RenewAutoResult(drop);
        RenewCopyDetail(copyID);
        AutoOneBtn.SetDisEnable(false);
        AutoThreeBtn.SetDisEnable(false);
    }

    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnDepositChange(GameEvent evt)
    {
        // Redraws on any currency gain or spend.
        RenewCopyDetail(CopyID);
    }

    [Observer(GameLogType.Fail)]
    public void OnFail(GameEvent evt)
    {
        // Any failure event re-enables the sweep buttons that AutoFinish disabled.
        AutoOneBtn.SetDisEnable(false);
        AutoThreeBtn.SetDisEnable(false);
    }

    [Observer(GameLogType.GamerChangeEnergy)]
    public void RenewBaseInfo(GameEvent evt)
    {
        RenewCopyDetail(CopyID);
    }

    #endregion

    #region callbacks

    private DropItemIcon _getCopyItemDropIcon(int index)
    {
        // Factory given to ReShow; builds drop icons from the DropItemIcon prefab under
        // DropItemOuter.
        DropItemIcon item = UnityHelper.CreateComponent<DropItemIcon>(list_drop, index, "UI/Components/Copy/DropItemIcon", DropItemOuter);
        return item;
    }

    private EnemyIcon _getCopyEnemyIcon(int index)
    {
        var item = UnityHelper.CreateComponent<EnemyIcon>(list_enemy,index,"UI/Components/Copy/EnemyItem",EnemyOuter);
        return item;
    }

    #endregion

    public CopySweepContent SweepContent
    {
        get
        {
            // Created as a child of this panel on first access and cached afterwards.
            if (_copySweepContent == null)
            {
                _copySweepContent = UnityHelper.CreateContent<CopySweepContent>(this, "UI/Components/Copy/CopySweepContent", transform);
            }
            return _copySweepContent;
        }
    }

    public CommentListContent CommentList
    {
        get
        {
            if (_commentList == null)
            {
                _commentList = UnityHelper.CreateContent<CommentListContent>(this, "UI/Components/Common/CommentListContent", transform);
            }
            return _commentList;
        }
    }
}
