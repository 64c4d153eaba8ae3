/*
 * Main secret-land window. Prepare places one map point for each regular, not-broken slot, at
 * positions taken from the first zone source. It also requests the multiple list and guild data,
 * and shows either the tab bar or the plain title. Initialize either opens the pending auto
 * pick-card panel or routes by page type. Sub-panels are created on first access and then reused.
 * Observer methods, bound in Start and unbound in OnDestroy, refresh the points and badges, and
 * they refill the activity content whenever tab 1 is the current tab.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;
using UnityEngine;


public class MiJingListWindow : WindowBase
{
    public Transform transOuter;
    public GameObject finishTipObj;
    public List<TabButtonBase> tabList;
    public ButtonBase btnLadder;
    public ButtonBase btnAstrologh;
    public ButtonBase btnQuest;
    public ButtonBase btnForgeKey;
    public ButtonBase btnMJTips;  //密境说明按钮
    public MijingActivityContent activityContent;
    public GameObject goMJTipContent;
    public UILabel txtContent;
    public UILabel txtResetTips;
    public GameObject tabOuterObj;
    public GameObject titleObj;

    /// <summary>
    /// Pool of map points. Point i always shows the i-th slot after filtering, both in
    /// InitSecretLand and in renewData.
    /// </summary>
    List<SecretLandPoint> listCacheItems = new List<SecretLandPoint>();
    SecretLandPoint _curPoint;
    int showLandID;
    MijingZoneSource mijingMap;
    /// <summary>
    /// Value of the last checked tab. 1 means the activity tab, and OnMJTipsClick and the observers
    /// branch on it.
    /// </summary>
    int curTabNun;
    private List<MiJingDisplay> multipleList;
    /// <summary>
    /// The setter recomputes tab 1's red point on every assignment, so Prepare and OnMijingMultiple
    /// both update the badge by assigning.
    /// </summary>
    private List<MiJingDisplay> MultipleList {
        get { return multipleList; }
        set {
            multipleList = value;
            SetTab2RedPoint();
        }
    }

    #region Contents
    SecretLandKeyContent _secretLandKeyContent;
    /// <summary>
    /// Each panel property creates its panel under this window on the first get and returns the
    /// same instance afterwards. Callers show the panel with SetGOActive before filling it.
    /// </summary>
    public SecretLandKeyContent UseKeyContent
    {
        get
        {
            if (_secretLandKeyContent == null)
                _secretLandKeyContent = UnityHelper.CreateContent<SecretLandKeyContent>(this, "UI/Components/SecretLand/SecretLandKeyContent", transform);
            return _secretLandKeyContent;
        }
    }
    SecretLandDetailWindowController _detailContent;
    public SecretLandDetailWindowController DetailContent
    {
        get
        {
            if (_detailContent == null)
                _detailContent = UnityHelper.CreateContent<SecretLandDetailWindowController>(this, "UI/Window/SecretLandDetailWindowNew", transform);
            return _detailContent;
        }
    }

    MiJingRankContent _rankContent;
    public MiJingRankContent RankContent
    {
        get
        {
            if( _rankContent == null)
                _rankContent = UnityHelper.CreateContent<MiJingRankContent>(this,"UI/Components/SecretLand/MiJingRankContent",transform);
            return _rankContent;
        }
    }

    MiJingAstrologyContent _astrologyContent;
    public MiJingAstrologyContent AstrologyContent
    {
        get
        {
            if (_astrologyContent == null)
                _astrologyContent = UnityHelper.CreateContent<MiJingAstrologyContent>(this, "UI/Components/SecretLand/MiJingAstrologyContent", transform);
            return _astrologyContent;
        }
    }

    SecretlandKeyMaterialContent _keyMaterialContent;
    public SecretlandKeyMaterialContent KeyMaterialContent
    {
        get
        {
            if (_keyMaterialContent == null)
                _keyMaterialContent = UnityHelper.CreateContent<SecretlandKeyMaterialContent>(this, "UI/Components/SecretLand/SecretlandKeyMaterialContent", transform);
            return _keyMaterialContent;
        }
    }

    MiJingDescriptionContent _descriptionContent;
    public MiJingDescriptionContent DescriptionContent
    {
        get
        {
            if(_descriptionContent == null)
                _descriptionContent = UnityHelper.CreateContent<MiJingDescriptionContent>(this, "UI/Components/MiJing/MiJingDescriptionContent", transform);
            return _descriptionContent;
        }
    }

    private MijingPickCardOutContent _pickCardContent;
    public MijingPickCardOutContent PickCardContent{
        get{
            if (_pickCardContent == null)
                _pickCardContent = UnityHelper.CreateContent<MijingPickCardOutContent>(this,"UI/Components/MiJing/MijingPickCardOutContent",transform);
            return _pickCardContent;
        }
    }
    #endregion


    #region method
    void Start()
    {
        // Registers the Observer methods below; OnDestroy unregisters them.
        ClientNotifier.GetInstance().Bind<MiJingListWindow>(this);

        OnReturn = go =>
        {
            WindowManager.CloseWindow(windowType, true, true, true);
        };

        UIEventListener.Get(btnLadder.gameObject).onClick = onLadderClick;
        UIEventListener.Get(btnAstrologh.gameObject).onClick = onAstrologyClick;
        UIEventListener.Get(btnMJTips.gameObject).onClick = OnMJTipsClick;
        UIEventListener.Get(btnForgeKey.gameObject).onClick = onForgeKeyClick;

        // Every tab reports check changes to OnTabChange.
        tabList.ForEach(t => t.TabChangeAction = OnTabChange);

        // Multi-mode entries go through the pick-card check in onActivityEnterHandler. Single
        // activities open the detail panel directly with their slot.
        activityContent.OnActivityEnterHandler = onActivityEnterHandler;
        activityContent.OnSingleActivityEnterHandler = onDetailActionHandler;
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<MiJingListWindow>(this);     
    }

    public override IEnumerator Prepare(params object[] vars)
    {
        // Each Prepare starts on tab 0.
        curTabNun = 0;
        InitSecretLand();
        // The cached list is assigned through the property, so the tab 1 badge reflects cached
        // data before any query reply.
        MultipleList = LocalCache.Gamer.MiJingDisplayList;

        // The multiple list is only queried when the Wanted system is unlocked.
        if (!SystemLockHelper.IsSystemLock(SystemType.Wanted, false))
            ClientHelper.SendRequest(this, GameRequestType.QueryMultipleMiJingList);

        // Guild data is only requested when the player has a non-empty guild id.
        if (LocalCache.Gamer.GuildData.GuildID != Guid.Empty)
        {
            ClientHelper.SendRequest(this, GameRequestType.GuildQuery, LocalCache.Gamer.GuildData.GuildID);
            var guildDetail = GuildCache.Instance.GetGuildDetail(LocalCache.Gamer.GuildData.GuildID);
        }
        
        // The tab bar and the plain title are never shown together.
        UnityHelper.SetGOActive(tabOuterObj, GlobalVar.IsMultipleMiJingOpen);
        UnityHelper.SetGOActive(titleObj, !GlobalVar.IsMultipleMiJingOpen);

        return base.Prepare(vars);
    }

    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);

        // A pending auto run (MiJingID > 0) takes priority: the pick-card panel opens and the page
        // type is ignored.
        if(LocalCache.Gamer.MiJingData.AutoMiJingData.MiJingID > 0)
        {
            showPickCard();
            return;
        }

        // Page type comes from the first argument. 1 opens the key material panel, 2 checks tab 1,
        // 3 checks tab 0, and any other value or no argument changes nothing.
        var pageType = vars.Length > 0 ? (int)vars.Get(0) : 0;
        //ForgeKey window show
        if (pageType > 0)
        {
            if (pageType == 1)
            {
                UnityHelper.SetGOActive(KeyMaterialContent, true);
                KeyMaterialContent.RenewData();
            }
            else if (pageType == 2)
            {
                tabList.Get(1).Checked = true;
            }
            else if (pageType == 3)
            {
                tabList.Get(0).Checked = true;
            }
        }
    }

    public void InitSecretLand()
    {
        // The map source is loaded once, from the first zone source.
        if (mijingMap == null)
            mijingMap = SourceCache<MijingZoneSource>.GetSourceList().FirstOrDefault();

        // Only regular (SlotType None), not-broken slots become points.
        var slots = LocalCache.Gamer.MiJingData.SlotList.Where(t => t.Status != MiJingDoorInfoStatus.Broken && t.SlotType == MiJingSlotType.None).ToList();
        // && binds tighter than ||, so a ReOpen slot counts on its own. An Open slot counts only
        // once its start time is reached and its TownID is nonzero. Any such slot lights tab 0's
        // red point.
        var reopenDoor = slots.Where(t => t.Status == MiJingDoorInfoStatus.ReOpen
                                       || t.Status == MiJingDoorInfoStatus.Open && TimeHelper.GetRemainTime(t.StartTime) <= 0 && t.TownID != 0).ToList();
       
        tabList.Get(0).RefreshPoint((reopenDoor.Count > 0));

        // At most six map positions are used, and slot i takes position i. When the position data
        // is null, the point keeps its current position.
        var mijingAreaList = mijingMap.MiJingZoneDataList.Take(6).ToList();

        var count = slots.Count;

        // The finish tip shows only when there are no regular slots.
        finishTipObj.SetActive((count <= 0));

        for (var i = 0; i < count; i++)
        {
            var mijingAreaData   = slots.Get(i);
            var mijingPointData = mijingAreaList.Get(i);
            var mijingItem = _getPointItem(i);
            mijingItem.SetData(mijingAreaData);
            if (mijingPointData != null)
                mijingItem.transform.localPosition = new Vector3(mijingPointData.MapX, mijingPointData.MapY);
        }
    }

    /// <summary>
    /// Refreshes existing points in order against the not-broken regular slots. This filter matches
    /// the one in InitSecretLand, so each point keeps the slot it was built from.
    /// </summary>
    void renewData()
    {
        var filterData = LocalCache.Gamer.MiJingData.SlotList.Where(t => t.Status != MiJingDoorInfoStatus.Broken && t.SlotType == MiJingSlotType.None).ToList();
        var count = listCacheItems.Count;
        for (var i = 0; i < count; i++)
        {
            var cItem = listCacheItems.Get(i);
            var sData = filterData.Get(i);
            cItem.SetData(sData);
        }

        // Slot changes can change open single activities, so tab 1's badge is recomputed.
        SetTab2RedPoint();
    }

    void SetTab2RedPoint()
    {
        // A single activity counts when its slot is SingleActivity, it has a non-null activity
        // with a nonzero id, and it is Open.
        var singleList = LocalCache.Gamer.MiJingData.SlotList
                                   .Where(t => t.SlotType == MiJingSlotType.SingleActivity && t.MiJingActivity != null && t.MiJingActivity.MiJingID != 0 && t.Status == MiJingDoorInfoStatus.Open)
                                   .ToList();

        // Lit when the multiple list is non-null and non-empty, or when any single activity
        // counts.
        tabList.Get(1).RefreshPoint(MultipleList != null && MultipleList.Count > 0 || singleList.Count > 0);
    }

    void showPickCard(){
        UnityHelper.SetGOActive(PickCardContent,true);
        PickCardContent.SetData(LocalCache.Gamer.MiJingData.AutoMiJingData);
    }

    void onUseKeyActionHandler(MiJingSlotInfo slot)
    {
        // Keys are items of type MiJingKey. With none, a message is shown and the key panel stays
        // closed.
        var slotsTemp = LocalCache.Gamer.ItemList.Where(i => i.Data.Type == ItemType.MiJingKey).ToList();
        if (slotsTemp.Count == 0)
        {
            UIManager.ShowMessage(this, "" + TranslationHelper.Translate("Msg_MYZDRHYC") + "");
            return;
        }

        UnityHelper.SetGOActive(UseKeyContent, true);
        UseKeyContent.SetData(slotsTemp,slot);
    }

    void onDetailActionHandler(MiJingSlotInfo slot)
    {
        UnityHelper.SetGOActive(DetailContent, true);
        DetailContent.RenewData(slot);
    }

    /// <summary>
    /// In Multiple mode, while the pick-card count is below the global limit, the detail panel
    /// opens at once. At or above the limit, a confirm dialog appears first, and confirming still
    /// opens the detail panel with -1. Other modes pass their time through.
    /// </summary>
    void onActivityEnterHandler(MiJingDisplay_UI data, int time = -1)
    {
        if (data.Display.Mode == MiJingMode.Multiple)
        {
            var times = MijingHelper.GetMultipleMiJingPickCardTimes(LocalCache.Gamer, data.Display.MiJingID);
            if (times < GlobalVar.MiJingMultiplePickCardTimes)
            {
                UnityHelper.SetGOActive(DetailContent, true);
                DetailContent.RenewData(data, -1);
            }
            else
            {
                var title = TranslationHelper.Translate("Msg_Alert");
                var content = string.Format(TranslationHelper.Translate("Msg_JSCSBZ_Content"), data.Source.Name);
                var resetTips = string.Format(TranslationHelper.Translate("Msg_JSJLYJCZSJTS_T"), 4);
                // The template's labels are set before it is instantiated, so the copy given to
                // Confirm carries this text.
                txtContent.text = content;
                txtResetTips.text = resetTips;
                Confirm.Show(title, Instantiate(goMJTipContent).transform,
                    () =>
                    {
                        UnityHelper.SetGOActive(DetailContent, true);
                        DetailContent.RenewData(data, -1);
                    }, null,
                    "Msg_TZ", "Msg_LK");
            }
        }
        else
        {
            UnityHelper.SetGOActive(DetailContent, true);
            DetailContent.RenewData(data, time);
        }
    }

    #region ButtonClickHandle
    void onLadderClick(GameObject go)
    {
        UnityHelper.SetGOActive(RankContent, true);
        RankContent.RenewData();
    }

    void onAstrologyClick(GameObject go)
    {
        UnityHelper.SetGOActive(AstrologyContent, true);
        AstrologyContent.RenewData();
    }

    void onQuestClick(GameObject go)
    {
        var content = TranslationHelper.Translate("Msg_MJGZTIPS");
        Tip.ShowNormalTip(TranslationHelper.Translate("Msg_MJGZ"), content, go, TipPosition.LeftAbreast, new RectOffset(0, 0, -200, 0));
    }

    void onForgeKeyClick(GameObject go)
    {
        UnityHelper.SetGOActive(KeyMaterialContent, true);
        KeyMaterialContent.RenewData();
    }

    void OnMJTipsClick(GameObject go)
    {
        UnityHelper.SetGOActive(DescriptionContent, true);
        // Tab 1 shows the multiple rules and any other tab shows the single rules. GuildBoss is
        // never chosen here.
        if (curTabNun == 1)
        {
            DescriptionContent.Init(MiJingMode.Multiple);
        }
        else
        {
            DescriptionContent.Init(MiJingMode.Single);
        }
    }

    void OnTabChange(TabButtonBase tbb)
    {
        // Unchecked tabs are ignored, so only the newly checked tab sets curTabNun. Tab 1 also
        // refills the activity content.
        if (!tbb.Checked) return;
        curTabNun = tbb.Value;
        if(tbb.Value == 1 && tbb.Checked)
        {
            activityContent.Init(MultipleList);
        }
    }
    #endregion

    #region Observer
    /// <summary>
    /// Refreshes the points and the tab 1 badge, and refills the activity tab when it is current.
    /// </summary>
    [Observer(GameLogType.MiJingSlotDataRenew)]
    public void OnMiJingSlotDataRenew(GameEvent evt)
    {
        renewData();
        if (curTabNun == 1)
        {
            activityContent.Init(MultipleList);
        }
    }

    [Observer(GameLogType.MiJingMultipleQuery)]
    [Observer(GameLogType.MiJingGuildDisplayRenew)]
    public void OnMijingMultiple(GameEvent e)
    {
        // Reassigned through the property, so the tab 1 badge updates as well.
        MultipleList = LocalCache.Gamer.MiJingDisplayList;
        if (curTabNun == 1)
        {
            activityContent.Init(MultipleList);
        }
    }

    [Observer(GameLogType.MiJingInvite)]
    [Observer(GameLogType.Guild_BossRenew)]
    [Observer(GameLogType.MiJingGuildOpen)]
    public void OnMiJingInvite(GameEvent e)
    {
        // These events only re-request the multiple list.
        ClientHelper.SendRequest(this, GameRequestType.QueryMultipleMiJingList);
    }

    [Observer(GameLogType.MiJingQuery)]
    public void OnMiJingQuery(GameEvent evt)
    {
        // Same refresh as OnMiJingSlotDataRenew.
        renewData();
        if (curTabNun == 1)
        {
            activityContent.Init(MultipleList);
        }
    }
    #endregion

    protected SecretLandPoint _getPointItem(int index)
    {
        // The callbacks are assigned with =, on every fetch, so reusing a pooled point replaces
        // its handlers instead of adding more.
        var item = UnityHelper.CreateComponent<SecretLandPoint>(listCacheItems, index, "UI/Components/SecretLand/SecretLandPoint", transOuter);
        item.OnDetailAction = onDetailActionHandler;
        item.OnUseKeyClick = onUseKeyActionHandler;
        return item;
    }

    #endregion
}
