/*
 * Drives a Unity window that shows one chapter's map. It places a node for each top-level copy,
 * with star and daily counts taken from the player's copy history, lists the chapter's display
 * rewards, and moves a treasure button to a dekaron copy's map coordinates. Prepare sends the
 * copy-history and world-quest requests, then picks the chapter from its first argument or, when
 * that is 0, from the current challenge copy; RenewData redraws everything for that chapter.
 * Observer methods re-run RenewData or RenewCopyHistory when events arrive, always re-fetching the
 * chapter through ChapterID. The left, right, list and close buttons switch chapters or swap
 * between the map and the chapter list panel.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
/// <summary>
/// 副本主界面。ChapterID如果为0则请求当前挑战的副本显示
/// </summary>
public class CopyWinController : WindowBase
{
    public GameObject mapContent;
    public UITexture MapBG;
    public Transform MapItemOuter;
    public UILabel ChapterNameLabel;
    public GameObject BtnLeft;
    public GameObject BtnRight;
    public GameObject BtnReward;
    public GameObject BtnChapterList;
    public Transform RewardListOuter;
    public ChapterListBoard chapterBoard;

    /// <summary>
    /// Taken from BtnReward in Start; OnRewardClick plays it forward or in reverse depending on
    /// isRewardHide.
    /// </summary>
    private TweenPosition RewardTween;
    [HideInInspector]
    public int ChapterID;
    /// <summary>
    /// Position in listChapters used by the left and right buttons. RenewData sets it with
    /// FindIndex, which yields -1 when the chapter is not in the list.
    /// </summary>
    private int curIndex = 0;
    /// <summary>
    /// Background music recorded in Prepare and restored in OnDisable; a value of 0 means nothing
    /// is restored.
    /// </summary>
    private int prevMusicID;
    /// <summary>
    /// Flipped on every reward button click; true means the tween was last played forward.
    /// </summary>
    private bool isRewardHide;

    /// <summary>
    /// Node items reused by UnityHelper.ReShow and searched by RenewCopyHistory to refresh a single
    /// node.
    /// </summary>
    private List<CopyEnemyItem> list_copyItem = new List<CopyEnemyItem>();
    private CopyType currentType = CopyType.Elite;
    private List<Destiny.Game.ChapterSource> listChapters = new List<Destiny.Game.ChapterSource>();
    /// <summary>
    /// The three panels below are created on first access by their properties, not in Start.
    /// </summary>
    private CopyQuestContent _copyQuest;
    private ChapterListContent _chapterList;
    private CopyTreasureItem _treasureItemBtn;
    // Use this for initialization
    void Start()
    {
        // Paired with the Unbind call in OnDestroy for the same instance.
        ClientNotifier.GetInstance().Bind<CopyWinController>(this);
        RewardTween = BtnReward.GetComponent<TweenPosition>();
        // The back action uses the close path, so it first leaves the chapter list before closing
        // the window.
        OnReturn = OnCloseClick;

        UIEventListener.Get(BtnReward).onClick = OnRewardClick;
        UIEventListener.Get(BtnLeft).onClick = OnLeftClick;
        UIEventListener.Get(BtnRight).onClick = OnRightClick;
        UIEventListener.Get(BtnChapterList).onClick = OnChapterListClick;
        // Centering a chapter on the board redraws the map for that chapter.
        chapterBoard.onCenternNotify = onCenternNotifyHandler;
        yieldToCheckElite();
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<CopyWinController>(this);
    }

    /// <summary>
    /// 窗口对象失活时候触发
    /// </summary>
    void OnDisable()
    {
        if (prevMusicID > 0)
        {
            SoundManager.Instance.PlayMusicUnique(prevMusicID, true, false);
        }
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        // Both requests go out before drawing. Their answers arrive as the CopyHistoryQuery and
        // WorldQuestQuery events, which redraw the map with fresh history.
        QueryCopyHistory();
        QueryWorldQuest();
        LocalCache.WinType = InterfaceType.CopyWindow;
        if (vars.Length > 0)
        {
            // The first argument, when given, must be a boxed int chapter id; any other type makes
            // this cast throw.
            ChapterID = (int)vars[0];
        }
        InitChapter();
        // Music is recorded unless the last scene is the battle scene; a scene name containing
        // "Zone" is always recorded.
        if (LoadManager.LastScene != SceneType.Battle.EnumToString() || LoadManager.LastScene.IndexOf("Zone") != -1)
        {
            prevMusicID = SoundManager.Instance.CurrentBGMID;
        }
        if (ChapterID == 0)
        {
            // With no current challenge copy, the map is not filled and the board is set to
            // chapter 0.
            var source = CopyUIHelper.GetCurrentChallengeCopy();
            if (source != null)
            {
                currentType = source.Type;
                this.RenewData(source);
            }
            // Called after RenewData so the board shows the chapter RenewData actually stored in
            // ChapterID.
            chapterBoard.SetCurrent(this.ChapterID);
            return base.Prepare(vars);
        }
        else
        {
            // No null check here, so a non-zero ChapterID must exist in the source cache.
            var source = SourceCache<ChapterSource>.GetSource(ChapterID);
            currentType = source.Type;
            this.RenewData(source);
            chapterBoard.SetCurrent(this.ChapterID);
            return base.Prepare(vars);
        }
    }

    public void InitChapter()
    {
        chapterBoard.RenewData();
    }

    /// <summary>
    /// Shows the map and hides the chapter list before checking for null, so a null chapter still
    /// switches panels but keeps the previous map content.
    /// </summary>
    public void RenewData(Destiny.Game.ChapterSource chapterSource)
    {
        NGUITools.SetActive(mapContent, true);
        NGUITools.SetActive(ChapterListCtx.gameObject, false);
        if (chapterSource == null)
        {
            return;
        }
        curIndex = listChapters.FindIndex(t => t.ChapterID == chapterSource.ChapterID);
        // The treasure check further down reads ChapterID, so this assignment must come before it.
        this.ChapterID = chapterSource.ChapterID;
        // Stores the chapter in LocalCache so code outside this window can read which chapter was
        // last shown.
        LocalCache.CacheChapterID = this.ChapterID;
        ChapterNameLabel.text = chapterSource.Name;
        Texture2D tex = TextureLoadManager.GetTexture("UI/Texture/CopyMap/" + chapterSource.Icon);
        if (tex == null)
        {
            // Falls back to copyMap_1 when the chapter's icon texture cannot be loaded.
            tex = TextureLoadManager.GetTexture("UI/Texture/CopyMap/copyMap_1");
        }
        MapBG.mainTexture = tex;
        renewCopyNodeList(chapterSource);
        RefreshDisplayItem(chapterSource);
        renewDekaronBtnPos(chapterSource);
        // When the chapter has no music (MusicID 0 or less), the current music keeps playing.
        if (chapterSource.MusicID > 0)
            SoundManager.Instance.PlayMusicUnique(chapterSource.MusicID, true, false);

        bool hasRewarded = _getChapterTreasureHasRewarded();
        // The title key and the done marker both follow whether every dekaron treasure is
        // complete.
        UIHelper.SetTransText(TreasureItemBtn.txtTitle, hasRewarded ? "Msg_BZYDT" : "Msg_BZn");
        UnityHelper.SetGOActive(TreasureItemBtn.spDone, hasRewarded);

    }

    /// <summary>
    /// Refreshes one node after a copy changes. Nodes carry root copy ids, so the matching uses the
    /// changed copy's RootID, and the history is read for that root. An unknown copyID changes
    /// nothing.
    /// </summary>
    public void RenewCopyHistory(int copyID)
    {
        CopySource source = SourceCache<CopySource>.GetSource(copyID);
        if (source == null)
        {
            return;
        }
        for (int i = 0, size = list_copyItem.Count; i < size; i++)
        {
            CopyEnemyItem item = list_copyItem[i];
            if (item.CopyID == source.RootID)
            {
                var history = CopyHelper.GetCopyHistory(source.RootID);
                item.RenewHistory(history);
            }
        }
        yieldToCheckElite();
    }

    #region private methods
    private void renewCopyNodeList(Destiny.Game.ChapterSource source)
    {
        List<CopyData_UI> dataList = new List<CopyData_UI>();
        // Only copies with RootID 0 or CopyLevel 1 become map nodes; the deeper dekaron copies are
        // handled by renewDekaronBtnPos. A copy with no history shows zeros.
        List<CopyData> copyList = source.CopyList.Where(t => t.Data.RootID == 0 || t.Data.CopyLevel == 1).ToList();
        for (int i = 0, size = copyList.Count; i < size; i++)
        {
            CopyData copyData = copyList[i];
            var history = CopyHelper.GetCopyHistory(copyData.CopyID);
            var cData = new CopyData_UI
            {
                MapX = copyData.MapX,
                MapY = copyData.MapY,
                CopyID = copyData.CopyID,
                StarLevel = history != null ? history.StarLevel : 0,
                DailyTimes = history != null ? history.DailyWinTimes : 0,
                DailyBuyTimes = history != null ? history.DailyBuyTimes : 0,
                MaxFinishedLevel = history != null ? history.MaxFinishedLevel : 0
            };
            dataList.Add(cData);
        }
        // ReShow reuses existing items in list_copyItem and creates more through
        // _getCopySpriteItem.
        UnityHelper.ReShow(list_copyItem, dataList, _getCopySpriteItem);
    }

    private void RefreshDisplayItem(Destiny.Game.ChapterSource chapterSource)
    {
        // Icons are added anew on every refresh, so the old ones are removed first.
        UnityHelper.RemoveAllChildrenImmediate(RewardListOuter);
        // Sorted by Rarity, highest first, so the rarest rewards lead the table.
        List<ItemReward> listDisplay = chapterSource.DisplayRewardItem.OrderByDescending(t => t.Rarity).ToList();
        for (int i = 0; i < listDisplay.Count; i++)
        {
            ItemReward itemReward = listDisplay[i];
            ItemIcon icon = _getItemIcon();
            icon.ShowTip = true;
            // A non-zero ItemID shows an item; otherwise a known ValueType shows a game value; a
            // reward with neither leaves a blank icon.
            if (itemReward.ItemID != 0)
            {
                icon.SetData(itemReward.ToItem());
            }
            else if (itemReward.ValueType != GameValueType.Unknown)
            {
                icon.SetGameValue(new GameValue { Type = itemReward.ValueType, Value = itemReward.Number });
            }
        }
        // Repositioned once, after all icons exist, so the table lays them out together.
        UnityHelper.RepositionUITable(RewardListOuter.gameObject);
    }

    private void yieldToCheckElite()
    {
    }

    /// <summary>
    /// 设置地下城按钮位置
    /// </summary>
    /// <param name="source"></param>
    private void renewDekaronBtnPos(Destiny.Game.ChapterSource source)
    {
        // The first dekaron copy with any non-zero coordinate sets the button position. If none
        // has one, the button stays where it was.
        List<CopyData> dekaronCopyList = source.CopyList.Where(t => t.Data.RootID != 0 && t.Data.CopyLevel > 1).ToList();
        for (int i = 0, size = dekaronCopyList.Count; i < size; i++)
        {
            CopyData copyData = dekaronCopyList[i];
            if (copyData.MapX != 0 || copyData.MapY != 0)
            {
                TreasureItemBtn.transform.localPosition = new Vector3(copyData.MapX, copyData.MapY, 0);
                break;
            }
        }
    }
    #endregion

    #region UI events
    private void OnCopyItemClick(CopyEnemyItem copyItem)
    {
        if (copyItem.mCopyData == null)
            return;
        // A world quest id of 0 opens the copy detail; any other id opens the quest panel with
        // this node's data.
        int worldQuestID = CopyUIHelper.GetWorldQuestIDByCopyID(copyItem.CopyID);
        if (worldQuestID == 0)
        {
            UIManager.ShowCopyDetail(copyItem.CopyID);
        }
        else
        {
            UnityHelper.SetGOActive(CopyQuestCtx, true);
            CopyQuestCtx.RenewData(copyItem.mCopyData);
        }
    }

    private void OnCloseClick(GameObject go)
    {
        LocalCache.WinType = InterfaceType.None;
        // While a chapter is shown and the list is open, a close press only returns to the map; a
        // second press closes the window. WinType is reset to None in both cases.
        if(ChapterID!=0 && ChapterListCtx.isActiveAndEnabled)
        {
            NGUITools.SetActive(ChapterListCtx.gameObject, false);
            NGUITools.SetActive(mapContent, true);
            return;
        }
        WindowManager.CloseWindow(windowType, true, true, true);
    }

    private void OnRewardClick(GameObject go)
    {
        // Enabling the tween first lets the very first click play it.
        if (!RewardTween.enabled)
            RewardTween.enabled = true;

        isRewardHide = !isRewardHide;
        if (isRewardHide)
            RewardTween.PlayForward();
        else
            RewardTween.PlayReverse();
    }

    private void OnLeftClick(GameObject go)
    {
        curIndex--;
        _swithChapter();
    }

    private void OnRightClick(GameObject go)
    {
        curIndex++;
        _swithChapter();
    }

    private void _swithChapter()
    {
        // Wraps at both ends: with 3 chapters max is 2, so an index of -1 becomes 2 and an index
        // of 3 becomes 0.
        int max = listChapters.Count - 1;
        if (curIndex < 0)
        {
            curIndex = max;
        }
        else if (curIndex > max)
        {
            curIndex = 0;
        }
        RenewData(listChapters.Get(curIndex));
    }

    private void OnDekaronClick(GameObject go)
    {

        var hasPass = _getChapterHasPass();
        // The treasure window opens only when every top-level copy of the chapter has three stars.
        if (!hasPass)
        {
           UIManager.ShowTransMessage(this, "Msg_TreasureTip4");
            return;
        }
        // The current ChapterID is passed as the window argument.
        WindowManager.OpenWindow(WindowType.CopyTreasure, false, new object[] { ChapterID });
    }

    private void OnChapterListClick(GameObject go)
    {
        NGUITools.SetActive(ChapterListCtx.gameObject, true);
        NGUITools.SetActive(mapContent, false);
        // The list is told the current chapter so it can mark it.
        ChapterListCtx.RenewChapterList(ChapterID);
    }

    private void onCenternNotifyHandler(Destiny.Game.ChapterSource chapter)
    {
        RenewData(chapter);
    }
    #endregion

    #region net events
    /// <summary>
    /// 请求所有副本信息
    /// </summary>
    public void QueryCopyHistory()
    {
        ClientHelper.SendRequest(this, GameRequestType.CopyQuery);
    }

    /// <summary>
    /// 重置副本
    /// </summary>
    /// <param name="copyID"></param>
    public void ResetCopy(int copyID)
    {
        ClientHelper.SendRequest(this, GameRequestType.CopyReset, copyID);
    }

    /// <summary>
    /// 领取副本宝箱奖励
    /// </summary>
    /// <param name="copyID"></param>
    public void GetChallengeReward(int copyID)
    {
        ClientHelper.SendRequest(this, GameRequestType.CopyGetChestReward, copyID);
    }

    /// <summary>
    /// 查询主线任务列表
    /// </summary>
    public void QueryWorldQuest()
    {
        // The world quest list is requested only when the WorldQuest system is unlocked.
        if (!SystemLockHelper.IsSystemLock(SystemType.WorldQuest))
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryWorldQuestList);
        }
    }
    #endregion

    #region net observer
    [Observer(GameLogType.CopyHistoryQuery)]
    public void CopyHistoryQuery(GameEvent evt)
    {
        // Does nothing when ChapterID is 0 or not in the cache; otherwise redraws the whole
        // chapter.
        ChapterSource source = SourceCache<ChapterSource>.GetSource(ChapterID);
        if (source == null)
        {
            return;
        }
        RenewData(source);
    }
    [Observer(GameLogType.CopyRenewHistory)]
    public void OnCopyHistoryRenew(GameEvent evt)
    {
        // For this event the copy id is argument 0, while for CopyAuto it is argument 1.
        int copyID = (int)evt.getArgs()[0];
        RenewCopyHistory(copyID);
    }

    [Observer(GameLogType.CopyAuto)]
    public void OnCopyAuto(GameEvent evt)
    {
        int copyID = (int)evt.getArgs()[1];
        RenewCopyHistory(copyID);
    }

    [Observer(GameLogType.CopyChestReward)]
    public void OnGetRewardNotify(GameEvent evt)
    {
        int copyID = (int)evt.getArgs()[0];
        RenewCopyHistory(copyID);
    }

    [Observer(GameLogType.WorldQuestQuery)]
    [Observer(GameLogType.ObjectiveRenew)]
    public void OnWorldQuestQuery(GameEvent evt)
    {
        ChapterSource source = SourceCache<ChapterSource>.GetSource(ChapterID);
        if (source == null)
        {
            return;
        }
        RenewData(source);
    }

    [Observer(GameLogType.GamerDailyRenew)]
    public void OnDailyRenew(GameEvent evt)
    {
        ChapterSource source = SourceCache<ChapterSource>.GetSource(ChapterID);
        if (source == null)
        {
            return;
        }
        RenewData(source);
    }
    #endregion

    /// <summary>
    /// True only when every top-level copy has history with StarLevel of at least 3. It is false
    /// for an unknown chapter and true for a chapter with no such copies. The first failing copy
    /// ends the loop.
    /// </summary>
    private bool _getChapterHasPass()
    {
        var chapter = SourceCache<ChapterSource>.GetSource(ChapterID);
        if (chapter != null)
        {
            var copyList = chapter.CopyList.Where(t => t.Data.RootID == 0 || t.Data.CopyLevel == 1).ToList();
            var isChapterPass = true;
            for (int i = 0; i < copyList.Count; i++)
            {
                var history = CopyHelper.GetCopyHistory(copyList.Get(i).CopyID);
                if (history == null || history.StarLevel < 3)
                {
                    isChapterPass = false;
                    break;
                }
            }
            return isChapterPass;
        }
        return false;
    }

    /// <summary>
    /// True only when every dekaron copy's treasure status is Complete, and also true when the
    /// chapter has no dekaron copies. It is false for an unknown chapter.
    /// </summary>
    private bool _getChapterTreasureHasRewarded()
    {
        var chapter = SourceCache<ChapterSource>.GetSource(ChapterID);
        if (chapter == null)
        {
            return false;
        }
        var copyList = chapter.CopyList.Where(t => t.Data.RootID != 0 && t.Data.CopyLevel > 1).OrderBy(t=>t.Data.CopyLevel).ToList();
        var count = copyList.Count;
        var beTrue = true;
        for (int i = 0; i < count; i++)
        {
            var status = CopyHelper.GetCopyTreasureStatus(copyList.Get(i).Data);
            beTrue = beTrue && status == CopyTreasureStatus.Complete;
        }
        return beTrue;

    }

    #region Component
    /// <summary>
    /// Created under this window's transform on first access and reused afterwards.
    /// </summary>
    public CopyQuestContent CopyQuestCtx
    {
        get
        {
            if (_copyQuest == null)
            {
                _copyQuest = UnityHelper.CreateContent<CopyQuestContent>(this, "UI/Components/Copy/CopyQuestContent", transform);
            }
            return _copyQuest;
        }
    }

    /// <summary>
    /// Item factory for ReShow. The reset event sends a CopyReset request through ResetCopy.
    /// </summary>
    private CopyEnemyItem _getCopySpriteItem(int index)
    {
        CopyEnemyItem item = UnityHelper.CreateComponent<CopyEnemyItem>(list_copyItem, index, "UI/Components/Copy/CopyEnemyItem", MapItemOuter);
        item.OnItemClick = this.OnCopyItemClick;
        item.ResetEvent = this.ResetCopy;
        return item;
    }

    /// <summary>
    /// Builds a new icon on each call, parented to RewardListOuter with zero local position and
    /// unit scale so the table can lay it out.
    /// </summary>
    public ItemIcon _getItemIcon()
    {
        AssetBundleLoader abl = AssetBundleLoader.getInstance();
        GameObject gameObject = abl.CreateGameObject("UI/Components/ItemIcon");
        gameObject.transform.parent = RewardListOuter;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;
        return gameObject.GetComponent<ItemIcon>();
    }

    public ChapterListContent ChapterListCtx
    {
        get
        {
            if (_chapterList == null)
            {
                _chapterList = UnityHelper.CreateContent<ChapterListContent>(this, "UI/Components/Copy/ChapterListContent", transform);
            }
            return _chapterList;
        }
    }

    /// <summary>
    /// Parented to MapItemOuter, so the map coordinates set in renewDekaronBtnPos act as its local
    /// position. The click handler is bound only once, when the button is created.
    /// </summary>
    public CopyTreasureItem TreasureItemBtn
    {
        get {

            if (_treasureItemBtn == null)
            {
                _treasureItemBtn = UnityHelper.CreateContent<CopyTreasureItem>(this, "UI/Components/Copy/CopyTreasureItem", MapItemOuter);
                UIEventListener.Get(_treasureItemBtn.gameObject).onClick = OnDekaronClick;
            }
            return _treasureItemBtn;
        }
    }
    #endregion
}
