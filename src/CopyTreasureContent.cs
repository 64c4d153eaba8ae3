/*
 * Shows one treasure sub-copy of a chapter at a time: a boss model while it can be fought or is
 * locked, a chest while its reward waits, and a done label once it is complete. Prepare sends a
 * history query and loads the chapter. InitData keeps the chapter's copies with nonzero RootID and
 * CopyLevel above 1, sorts them by level, and shows the one CopyHelper.GetFightTreasure picks.
 * History, chest and energy events from the notifier binding made in Start redraw the view. The
 * arrow buttons cycle through the list with wraparound, and the detail list hides the boss and
 * chest until it closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

/// <summary>
/// 副本宝藏界面控制
/// </summary>
public class CopyTreasureContent : WindowBase
{
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel TxtName;    
    /// <summary>
    /// boss模型
    /// </summary>
    public GameObject BossObj;    
    /// <summary>
    /// Parent of the spawned boss model; HideHeroModel clears its children before each new model is
    /// created.
    /// </summary>
    public Transform BossOuter;
    /// <summary>
    /// 宝箱模型
    /// </summary>
    public GameObject TreasureObj;
    /// <summary>
    /// Chest animator whose OnPlayEnd callback, set in Start, hands out the pending rewards and
    /// refreshes the view.
    /// </summary>
    public CopyBox BoxAnimator;

    public Transform transButtonOuter;
    /// <summary>
    /// 挑战按钮
    /// </summary>
    public ButtonBase BtnFight;
    /// <summary>
    /// 查看详情列表按钮
    /// </summary>
    public GameObject BtnDetailList;
    
    /// <summary>
    /// 向右选择
    /// </summary>
    public GameObject BtnRight;

    /// <summary>
    /// 向左选择
    /// </summary>
    public GameObject BtnLeft;

    public UILabel txtEnergy;
    public UILabel txtDone;
    /// <summary>
    /// 挑战副本详细内容
    /// </summary>
    private CopyTreasureListContent _treasureList;       
    /// <summary>
    /// 宝藏数据
    /// </summary>
    private CopySource copyData;
    /// <summary>
    /// 子关卡数据
    /// </summary>
    private List<CopyData> listTreasure = new List<CopyData>();    
    /// <summary>
    /// Set by Prepare; InitData replaces it with the first cached chapter when the ID has no entry.
    /// </summary>
    private int _chapterID;
    /// <summary>
    /// 副本ID
    /// </summary>
    private int copyID;
    /// <summary>
    /// 当前数量下标
    /// </summary>
    private int curIndex;

    public CopyTreasureListContent TreasureListCtx
    {
        get
        {
            if (_treasureList == null)
            {
                // Its close event undoes the boss and chest hiding done in OnDetailListClick.
                _treasureList = this.CreateContent<CopyTreasureListContent>("UI/Components/Copy/CopyTreasureListContent", transform);
                _treasureList.OnCloseEvent = OnDetailCloseHandler;
            }
            return _treasureList;
        }
    }

    void Start()
    {
        ClientNotifier.GetInstance().Bind<CopyTreasureContent>(this);
        UIEventListener.Get(BtnFight.gameObject).onClick = OnFightClick;
        UIEventListener.Get(BtnDetailList).onClick = OnDetailListClick;
        UIEventListener.Get(BtnRight).onClick = OnRightClick;
        UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
        UIEventListener.Get(TreasureObj).onClick = OnGetRewardClick;
        BoxAnimator.OnPlayEnd = OnAniEnd;
        // Returning closes this window and opens the copy window for the same chapter, but only if
        // that window is not already open.
        OnReturn = (go) => { WindowManager.CloseWindow(this.windowType, true, true, true); if (!WindowManager.IsWindowOpened(WindowType.Copy)) WindowManager.OpenWindow(WindowType.Copy, false, _chapterID); };
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<CopyTreasureContent>(this);
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable limits the chest show and hide logic to
        // the time this window is enabled.
        WindowManager.OnWindowOpenOrClose += OnWindowOpenOrClose;
    }

    void OnDisable()
    {
        WindowManager.OnWindowOpenOrClose -= OnWindowOpenOrClose;
    }

    public override System.Collections.IEnumerator Prepare(params object[] vars)
    {
        // The reply arrives as CopyHistoryQuery, which runs InitData again with the updated
        // history.
        this.QueryCopyHistory();
        // The chapter ID is the first argument; an empty argument array gives 0.
        int chapterID = vars.Length <= 0 ? 0 : (int)CollectionHelper.Get<object>(vars, 0);
        _chapterID = chapterID;
        InitData(_chapterID);
        return base.Prepare(vars);
    }

    #region 界面数据刷新
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="chapterID"></param>
    public void InitData(int chapterID)
    {
        ChapterSource ch = SourceCache<ChapterSource>.GetSource(chapterID);
        if (ch == null)
        {
            ch = SourceCache<ChapterSource>.GetSourceList().FirstOrDefault();
        }
        _chapterID = ch.ChapterID;
        // Example: copies of level 3, 1 and 2 become a list of the level 2 and level 3 copies in
        // that order, since level 1 and entries with RootID 0 are dropped.
        listTreasure = ch.CopyList.Where(t => t.Data.RootID != 0 && t.Data.CopyLevel > 1).OrderBy(t => t.Data.CopyLevel).ToList();
        CopyData treasure = CopyHelper.GetFightTreasure(listTreasure);
        if (treasure == null)
        {
            // With no treasure to pick, the previous display and curIndex stay as they were.
            return;
        }
        // curIndex marks the shown entry, so the arrow buttons move relative to it.
        curIndex = listTreasure.FindIndex(t => t.CopyID == treasure.CopyID);
        RenewData(treasure);
    }

    /// <summary>
    /// 刷新数据
    /// </summary>
    /// <param name="treasure"></param>
    private void RenewData(CopyData treasure)
    {
        // Everything optional is reset first, so each status branch only turns on what it needs.
        UnityHelper.SetGOActive(BossObj, false);
        UnityHelper.SetGOActive(TreasureObj, false);
        transButtonOuter.localScale = Vector3.one;
        BtnFight.Label.SetTransText("Msg_TZ");
        UnityHelper.SetGOActive(txtDone, false);
        copyID = treasure.CopyID;
        CopySource copy = treasure.Data;
        TxtName.text = copy.Name;
        this.copyData = treasure.Data;
        CopyTreasureStatus treasureStatus = CopyHelper.GetCopyTreasureStatus(copy);
        
        if(treasureStatus == CopyTreasureStatus.Prepare){
            UnityHelper.SetGOActive(BossObj, true);
            renewModel(copy);
            UnityHelper.SetGOActive(txtEnergy, true);
            int energy = CopyHelper.GetCopyEnergyCost(copy);
            // The fight button is enabled only when the gamer can pay the energy cost.
            BtnFight.SetButtonEnable((GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, energy)), false, false);
        }
        else if (treasureStatus == CopyTreasureStatus.Locked)
        {
            UnityHelper.SetGOActive(BossObj, true);
            renewModel(copy);
            BtnFight.SetButtonEnable(false,false,false);
            UnityHelper.SetGOActive(txtEnergy, false);
        }
        else if(treasureStatus == CopyTreasureStatus.Reward)
        {
            UnityHelper.SetGOActive(TreasureObj, true);
            BoxAnimator.Play("Idle");
            BtnFight.SetButtonEnable(false, false, false);
            UnityHelper.SetGOActive(txtEnergy, false);
        }
        else if (treasureStatus == CopyTreasureStatus.Complete)
        {
            BtnFight.SetButtonEnable(false, false, false);
            BtnFight.Label.SetTransText("Msg_YDT");
            UnityHelper.SetGOActive(txtEnergy, false);
            UnityHelper.SetGOActive(txtDone, true);
        }
        // This runs for every status, so the energy label's value is updated even while it is
        // hidden.
        int cost = CopyHelper.GetCopyEnergyCost(copy);
        UnityHelper.CheckValue(txtEnergy, cost, LocalCache.Gamer.Energy);
    }

    /// <summary>
    /// 宝箱开启动画
    /// </summary>
    /// <param name="copyID"></param>
    /// <param name="level"></param>
    public void RenewChest(int copyID,int level)
    {
        // Chest events for other copies are ignored, and level is not used.
        if (this.copyID == copyID)
        {
            BoxAnimator.needInvoke = true;
            // The opening animation ends in OnAniEnd through the OnPlayEnd callback.
            BoxAnimator.Play("Run");
        }
    }

    #region 模型拆换
    /// <summary>
    /// 重绘模型
    /// </summary>
    /// <param name="data"></param>
    private void renewModel(CopySource data)
    {
        // Clears the previous boss before spawning, so only one model sits under BossOuter.
        HideHeroModel();
        GameObject model = ModelHelper.CreateModel(data.DisplayEnemyMobID, Vector3.zero, BossOuter, Layer.HeroSkill, 0);
        ModelHelper.SetModelOutline(model, false);
    }

    private void HideHeroModel()
    {
        try
        {
            if (BossOuter == null)
            {
                return;
            }
            int count = BossOuter.childCount;
            // Unity's Destroy takes effect at the end of the frame, so the children stay in place
            // during the loop and GetChild(i) stays valid.
            for (int i = 0; i < count; i++)
            {
                if (BossOuter.GetChild(i) != null)
                    Destroy(BossOuter.GetChild(i).gameObject);
            }
            if (BossOuter != null)
                BossOuter.localEulerAngles = Vector3.zero;
        }
        catch (Exception e)
        {
            // The exception is logged and not rethrown, so renewModel still creates the new model.
            Logger.Log(e.ToString());
        }
    }
    #endregion
    #endregion

    #region 界面事件    
    private void OnWindowOpenOrClose(WindowType type, bool isOpen)
    {
        // Events for this window itself are ignored.
        if (type == WindowType.CopyTreasure)
        {
            return;
        }
        if (isOpen)
        {
            BoxAnimator.ShowBox(false);
        }
        else
        {
            // On close the chest comes back unless a buy gold or buy energy panel is still
            // reported; a confirm panel or popup closing always brings it back.
            if (!UIManager.HasBuyGoldOrBuyEnergy() || type == WindowType.ConfirmPanel || type == WindowType.PopupContent)
                BoxAnimator.ShowBox(true);
        }
    }

    /// <summary>
    /// 查询宝藏副本完成信息
    /// </summary>
    public void QueryCopyHistory()
    {
        ClientHelper.SendRequest(this, GameRequestType.CopyQuery);
    }

    public void GetChallengeReward(int copyID)
    {
        ClientHelper.SendRequest(this, GameRequestType.CopyGetChestReward,copyID);
    }
    #region 服务器监听
    /// <summary>
    /// A history query reply and a history renewal both reload the current chapter.
    /// </summary>
    [Observer(GameLogType.CopyHistoryQuery)]
    [Observer(GameLogType.CopyRenewHistory)]
    public void CopyHistoryQuery(GameEvent evt)
    {
        InitData(_chapterID);
    }

    [Observer(GameLogType.CopyChestReward)]
    public void OnCopyChestOpen(GameEvent evt)
    {
        // The event carries the copy ID first and the level second.
        int copyID = evt.GetInt(0);
        int level = evt.GetInt(1);
        RenewChest(copyID, level);
    }

    [Observer(GameLogType.GamerChangeEnergy)]
    public void OnDepostiRenew(GameEvent evt)
    {
        // Nothing is shown yet, so there is no cost to recompute.
        if (copyData == null)
        {
            return;
        }
        int energy = CopyHelper.GetCopyEnergyCost(copyData);
        UnityHelper.CheckValue(txtEnergy, energy, LocalCache.Gamer.Energy);
    }
    #endregion

    public void OnFightClick(GameObject go)
    {
        if (copyData == null)
        {
            return;
        }
        // The status is checked again at click time; locked, reward-waiting and completed copies
        // each show their own message and stop.
        CopyTreasureStatus treasureStatus = CopyHelper.GetCopyTreasureStatus(copyData);
        if (treasureStatus == CopyTreasureStatus.Locked)
        {
            UIManager.ShowTransMessage(this, "Msg_TreasureTip1");
            return;
        }
        if (treasureStatus == CopyTreasureStatus.Reward)
        {
            UIManager.ShowTransMessage(this, "Msg_TreasureTip2");
            return;
        }
        if (treasureStatus == CopyTreasureStatus.Complete)
        {
            UIManager.ShowTransMessage(this, "Msg_TreasureTip3");
            return;
        }

        // If energy is short, the energy purchase opens when the gamer has buy times left,
        // otherwise a not-enough message shows. Only with enough energy does the formation window
        // open for copyID.
        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, CopyHelper.GetCopyEnergyCost(copyData)))
        {
            if (GamerHelper.HasBuyEnergyTimes(LocalCache.Gamer))
                UIManager.OpenBuyEnergy();
            else
                UIManager.ShowTransMessage(this, "Msg_GamerEnergyNotEnough");
            return;
        }
        WindowManager.OpenFormationWindow(WindowType.Formation, false, FormationType.Copy, copyID);
    }

    private void OnDetailListClick(GameObject go)
    {
        if (!TreasureListCtx.isActiveAndEnabled)
        {
            NGUITools.SetActive(TreasureListCtx.gameObject, true);
        }
        TreasureListCtx.RenewData(_chapterID, copyID);
        // Scaling the boss to zero hides it without deactivating it; OnDetailCloseHandler sets the
        // scale back to one.
        this.BossObj.transform.localScale = Vector3.zero;
        this.BoxAnimator.ShowBox(false);
        yieldToRefresh();
    }
    private void OnDetailCloseHandler()
    {
        // Null checks are needed because the list panel raises this event from its OnDisable,
        // which may run while these objects are being torn down.
        if (this.BossObj != null)
        {
            BossObj.transform.localScale = Vector3.one;
        }
        if (BoxAnimator != null)
        {
            BoxAnimator.ShowBox(true);
        }
    }

    private void OnGetRewardClick(GameObject go)
    {
        GetChallengeReward(copyID);
    
    }   
    private void OnAniEnd()
    {
        // Pending rewards are copied into the event and the cache is cleared before the notify, so
        // a later animation end does not announce them again.
        if (LocalCache.ListCopyTreasureItems.Count > 0 || LocalCache.ListCopyTreasureValues.Count > 0)
        {
            GameEvent evt = new GameEvent();
            evt.addArgs(LocalCache.ListCopyTreasureItems.ToList());
            evt.addArgs(LocalCache.ListCopyTreasureValues.ToList());
            // Argument order is items, then values, then deposit type.
            evt.addArgs(DepositType.Unknown);
            LocalCache.ListCopyTreasureItems.Clear();
            LocalCache.ListCopyTreasureValues.Clear();
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GamerGainReward, evt);

        
        }
        yieldToRefresh();
        
    }

    /// <summary>
    /// Does the same selection as the end of InitData, but on the list already loaded and without
    /// reloading the chapter.
    /// </summary>
    private void yieldToRefresh()
    {
        CopyData treasure = CopyHelper.GetFightTreasure(listTreasure);
        if (treasure == null)
        {
            return;
        }
        curIndex = listTreasure.FindIndex(t => t.CopyID == treasure.CopyID);
        RenewData(treasure);
        
    }

    private void OnLeftClick(GameObject go)
    {
        curIndex--;
        swithTreasure();
    }

    private void OnRightClick(GameObject go)
    {
        curIndex++;
        swithTreasure();
    }

    private void swithTreasure()
    {
        // itemCount is the last valid index. Example: with 4 entries, going left from 0 gives -1,
        // which wraps to 3, and going right from 3 gives 4, which wraps to 0.
        int itemCount = listTreasure.Count - 1;
        if (curIndex < 0)
        {
            curIndex = itemCount;
        }
        else if (curIndex > itemCount)
        {
            curIndex = 0;
        }
        CopyData data = CollectionHelper.Get<CopyData>(listTreasure, curIndex);
        RenewData(data);
    }
    #endregion
}
