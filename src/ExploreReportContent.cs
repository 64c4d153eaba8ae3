/*
 * Shows the summary panel for one finished treasure-map exploration: the players met along the
 * way, up to twelve reward icons, and buttons to claim the rewards or open a detailed report.
 * Start wires the two buttons and registers with ClientNotifier so the Observer-tagged OnFriendAdd
 * receives friend-add events, and OnDestroy unregisters it. RenewData must run with a map before
 * the buttons have a map to act on. Player rows and reward icons are pooled and reused across
 * refreshes. Unused icons are hidden by zero scale rather than being deactivated.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class ExploreReportContent : EffectAnimator
{
    public Transform MeetGamerOuter;
    public GameObject ScrollObj;
    public GameObject BtnConfirm;
    public GameObject BtnDetailReport;
    /// <summary>
    /// Pool of player rows; entries are created through _getPlayerItem and reused on later
    /// refreshes.
    /// </summary>
    public List<MeetPlayerItem> listPlayerItem = new List<MeetPlayerItem>();
    public List<Transform> ListItemOuter;
    /// <summary>
    /// Pool of reward icons indexed by reward position, so icon i always sits in ListItemOuter slot
    /// i.
    /// </summary>
    List<ItemIcon> listItemIcon = new List<ItemIcon>();

    TreasureWindowController _controller;

    /// <summary>
    /// Set by RenewData and null until then. With a null map, confirm only hides the panel and the
    /// detail view keeps its old text.
    /// </summary>
    Treasuremap _curMap;

    ExploreReportDetailContent _detailReport;

    /// <summary>
    /// Created on first access from a prefab parented under this panel, then reused.
    /// </summary>
    public ExploreReportDetailContent DetailReport
    {
        get
        {
            if (_detailReport == null)
            {
                _detailReport = UnityHelper.CreateContent<ExploreReportDetailContent>(this, "UI/Components/Treasure/ExploreReportDetailContent", transform);
            }
            return _detailReport;
        }
    }

    void Start()
    {
        _controller = GameObject.FindObjectOfType<TreasureWindowController>();
        UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;
        UIEventListener.Get(BtnDetailReport).onClick = OnDetailClick;
        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        for (int i = 0; i < listItemIcon.Count; i++)
        {
            // Collapses every pooled icon so stale rewards are not visible when the panel is shown
            // again; _getItemIcon restores the scale for icons that get used.
            listItemIcon.Get(i).transform.localScale = Vector3.zero;
        }
    }

    public void RenewData(Treasuremap map)
    {
        _curMap = map;

        // Hides all icons before filling, so a map with fewer rewards leaves the extra icons
        // hidden. For example, 5 rewards last time and 3 now leaves icons 3 and 4 at zero scale.
        for (int i = 0; i < listItemIcon.Count; i++)
        {
            listItemIcon.Get(i).transform.localScale = Vector3.zero;
        }

        var eventList = map.GetMeetGamerEventList();
        // _getPlayerItem is passed as the factory for rows that the pool does not yet have.
        UnityHelper.ReShow<MeetPlayerItem, TreasureMeetGamerEvent>(listPlayerItem, eventList, _getPlayerItem, null);
        UnityHelper.RepositionUITable(MeetGamerOuter.gameObject);
        // Turning ScrollObj off and on runs its disable and enable handlers after the table was
        // repositioned.
        ScrollObj.SetActive(false);
        ScrollObj.SetActive(true);

        var rewardList = map.GetExploreRewardList();
        int rewardCount = rewardList.Count;
        for (int i = 0; i < rewardCount; i++)
        {
            // Only the first 12 rewards get a slot. With 15 rewards, indices 0 to 11 are shown and
            // the last 3 are dropped, so ListItemOuter needs at least 12 entries.
            if (i >= 12)
            {
                break;
            }
            ItemReward rewrd = rewardList.Get(i);
            var icon = _getItemIcon(i, ListItemOuter.Get(i));
            icon.SetReward(rewrd);
        }
    }

    void OnConfirmClick(GameObject go)
    {
        if (_curMap != null)
        {
            _controller.GetExploreReward(_curMap.UniqueID.ToString());
        }
        // The panel hides whether or not a claim was sent.
        NGUITools.SetActive(this.gameObject, false);
    }

    void OnDetailClick(GameObject go)
    {
        // Activated before RenewReport, so the report fills a visible panel; a null map leaves its
        // labels unchanged.
        NGUITools.SetActive(DetailReport.gameObject, true);
        DetailReport.RenewReport(_curMap);
    }

    public override void OnOpenFinished()
    {
        base.OnOpenFinished();
        // Same scroll refresh once the open animation has finished.
        ScrollObj.SetActive(false);
        ScrollObj.SetActive(true);
    }

    MeetPlayerItem _getPlayerItem(int index)
    {
        var item = UnityHelper.CreateComponent<MeetPlayerItem>(listPlayerItem, index, "UI/Components/Treasure/MeetPlayerItem", MeetGamerOuter);
        // New rows start with zero rotation and inactive until they are filled.
        item.transform.localEulerAngles = Vector3.zero;
        NGUITools.SetActive(item.gameObject, false);
        return item;
    }

    ItemIcon _getItemIcon(int index, Transform outer)
    {
        // The icon is parented to its slot and its position, rotation and scale are reset, so
        // reused icons are not left collapsed.
        var icon = UnityHelper.CreateComponent<ItemIcon>(listItemIcon, index, "UI/Components/ItemIcon", outer);
        icon.transform.localScale = Vector3.one;
        icon.transform.parent = outer;
        icon.transform.localPosition = Vector3.zero;
        icon.transform.localRotation = Quaternion.Euler(Vector3.zero);
        icon.transform.localScale = Vector3.one;
        icon.ShowTip = true;
        icon.NeedNum = true;
        return icon;
    }

    [Observer(GameLogType.SocialFriendAdd)]
    public void OnFriendAdd(GameEvent evt)
    {
        bool result = (bool)evt.getArgs()[0];
        if (result)
        {
            string key = (string)evt.getArgs()[1];
            bool globalFriend = (bool)evt.getArgs()[2];
            listPlayerItem.ForEach(t => t.RenewStatus());
        }
    }
}
