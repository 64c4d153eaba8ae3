/* 公会成员列表组件
 * loop grid 无限列表是按照数据索引来赋值的, 本地缓存中的数据发生变化时索引也会改变, 会引发数据错乱
 * 目前的解决方案是如果是删除了一个成员, 则重新查询(数据量不会太大); 成员数据变化时, 有针对性地刷新
 */
using Destiny.Game;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using Destiny.Core;
using Destiny.Framework;

/// <summary>
/// Drives several NGUI guild screens: a member list on a LoopGrid, rows of a guild list, a message
/// feed that mixes chat, donation requests and system notices, and rows of pending join
/// applications. The member list and the feed read pages from GuildCache and LocalCache and rebuild
/// their rows, while rows send requests through ClientHelper.SendRequest keyed by guild or gamer
/// IDs. GuildMsgTab creates GuildMsgItem rows and subscribes to their OnRemoveNotify, so a
/// completed or expired donation request can drop out of the feed and the table is repositioned.
/// Removing a member makes GuildInfoTab query again, while a change to one member updates only that
/// member's row.
/// </summary>
public class GuildInfoTab : MonoBehaviour
{
    /// <summary>
    /// Loop grid that recycles member rows by data index; RenewGamerList fills it with
    /// UpdateListItem the first time and with RenewData after that.
    /// </summary>
    public LoopGrid transOuter;

    public UIScrollView mScrollView;
    [HideInInspector]
    public int curLastIndex = 0;


    /// <summary>
    /// 防止非法滑动导致的查询
    /// </summary>
    private bool hasUpdateList = false;



    void Start()
    {
    }

    void OnEnable()
    {
        // Goes back to the top pivot, because RenewGamerList may have switched it to BottomLeft.
        mScrollView.contentPivot = UIWidget.Pivot.TopLeft;
        mScrollView.ResetPosition();
    }

    void OnDisable()
    {
        curLastIndex = 0;
        hasUpdateList = false;
    }

    public void InitData()
    {
        // Entry point for filling the tab; it simply runs the same query used after a removal.
        queryList();
    }



    /// <summary>
    /// 获取公会成员列表
    /// </summary>
    public void RenewGamerList(List<GuildGamerDisplay> listGamer)
    {
        // Every call starts from the top pivot; only the bottom check in the refresh branch
        // changes it.
        mScrollView.contentPivot = UIWidget.Pivot.TopLeft;

        if (!hasUpdateList)
        {
            transOuter.UpdateListItem<GuildGamerDisplay>(listGamer);
            transOuter.transform.localPosition = new Vector3(0, 200, 0);
            // An empty first result leaves hasUpdateList false, so the next call is treated as a
            // first fill again.
            if (listGamer.Count > 0)
            {
                hasUpdateList = true;
            }
            mScrollView.ResetPosition();
        }
        else
        {
            transOuter.RenewData<GuildGamerDisplay>(listGamer);
            // With more than three members, a y constrain offset of at most 1 (the same test
            // GuildMsgTab uses after a drag) switches to the BottomLeft pivot and resets;
            // otherwise the scroll position stays as the user left it.
            if (listGamer.Count > 3)
            {
                var offset = mScrollView.panel.CalculateConstrainOffset(mScrollView.bounds.min, mScrollView.bounds.min);
                if (offset.y <= 1)
                {
                    mScrollView.contentPivot = UIWidget.Pivot.BottomLeft;
                    mScrollView.ResetPosition();
                }
            }
            else
            {
                // With three or fewer members the view is simply reset.
                mScrollView.ResetPosition();
            }

        }

        // Rows are recycled, so the manage callback is bound again on every current row after each
        // fill.
        var guildPlayerItems = transOuter.GetItemList<GuildPlayerItem>();
        guildPlayerItems.ForEach(t => t.onManageAction = onManageActionHandler);
    }

    /// <summary>
    /// Updates only a row currently bound to this GamerID; a member with no matching row is
    /// skipped, and so is a null gamer.
    /// </summary>
    public void RenewGamerData(GuildGamerDisplay gamer)
    {
        if (gamer == null)
        {
            return;
        }
        var guildPlayerItems = transOuter.GetItemList<GuildPlayerItem>();
        var curFind = guildPlayerItems.Find(t => t.GamerID == gamer.GamerID);
        if (curFind != null)
        {
            curFind.SetData(gamer);
        }
    }

    /// <summary>
    /// 删除成员
    /// </summary>
    public void RemoveGamer(string gamerID)
    {
        var guildPlayerItems = transOuter.GetItemList<GuildPlayerItem>();
        // GamerID is compared as a string, and every matching row is marked deleted before the
        // list is fetched again.
        var playerItems = guildPlayerItems.FindAll(t => t.GamerID.ToString() == gamerID);
        if (playerItems != null)
        {
            playerItems.ForEach(t => t.SetDelete());
        }
        //需要重新查询

        queryList();
    }

    public void queryList()
    {

        // Asks for the player's own guild starting at curLastIndex; an empty result leaves the
        // grid untouched, so the rows already shown stay.
        var list = GuildCache.Instance.QueryGuildGamerList(LocalCache.Gamer.GuildData.GuildID, curLastIndex);
        if (list.Count > 0)
        {
            RenewGamerList(list);
        }
    }

    private GuildPlayerManagePanel _playerMgrPanel;
    public GuildPlayerManagePanel PlayerMgrPanel
    {
        get
        {
            // Created under this transform on first access and reused after that; Unity's null
            // check also recreates it if the panel object was destroyed.
            if (_playerMgrPanel == null)
            {
                _playerMgrPanel = UnityHelper.CreateContent<GuildPlayerManagePanel>(this, "UI/Components/Guild/GuildPlayerManagePanel", transform);
                
            }
            return _playerMgrPanel;
        }
    }

    void onManageActionHandler(GuildGamerDisplay display)
    {
        // Each row's manage action opens the shared panel with that row's member data.
        PlayerMgrPanel.Show(display);
    }
}

/// <summary>
/// A row in a guild list: it fills labels from a GuildDisplay and shows at most one of the
/// stop-recruiting label, Apply, Join or Applied.
/// </summary>
public class GuildListItem : MonoBehaviour, IDataFill
{
    public UILabel txtName;
    public UILabel txtLevel;
    public UISprite spIcon;
    public UILabel txtMember;
    public UILabel txtAnnouncement;
    public GameObject BtnApply;
    public GameObject lblStopRecruit;
    public GameObject BtnJoin;
    public GameObject BtnApplied;

    /// <summary>
    /// Copied from the display on each fill and sent as the GuildJoin argument from both buttons.
    /// </summary>
    public Guid GuildID;

    /// <summary>
    /// Kept so RenewStatus can run the button logic again later without new data.
    /// </summary>
    private GuildDisplay myGuildDisplay = null;

    void Start()
    {
        UIEventListener.Get(BtnApply).onClick = onApplyClick;
        UIEventListener.Get(BtnJoin).onClick = onJoinClick;
    }

    public void SetData(object obj)
    {
        // Direct cast: any object other than a GuildDisplay throws InvalidCastException, and null
        // fails later when renewData reads display.GuildID.
        var display = (GuildDisplay)obj;
        renewData(display);
    }

    void renewData(GuildDisplay display)
    {
        myGuildDisplay = display;
        GuildID = display.GuildID;
        txtName.text = display.GuildName;
        txtLevel.text = string.Format("{0}"+TranslationHelper.Translate("Msg_J")+"", display.Level);
        UIHelper.SetIcon(spIcon, "GuildBadge_"+ display.Icon,"GuildBadge_1");
        // A full guild, for example 30 of 30, shows its count in red and anything below that in
        // green, using NGUI color tags closed by [-].
        if (display.MemberNumber >= display.MaxMemberNumber)
        {
            txtMember.text = string.Format("[FF0000]{0}[-] / {1}", display.MemberNumber, display.MaxMemberNumber);
        }
        else
        {
            txtMember.text = string.Format("[A0FF00]{0}[-] / {1}", display.MemberNumber, display.MaxMemberNumber);
        }
        txtAnnouncement.text = UIHelper.ToTruncat(display.Announcement, 14);
        renewStatus(display.ApplyStatus, display.HasApply);
    }

    public void RenewStatus()
    {
        if (myGuildDisplay != null)
        {
            renewStatus(myGuildDisplay.ApplyStatus, myGuildDisplay.HasApply);
        }
    }

    private void renewStatus(GuildApplyStatus status, bool hasApply)
    {
        // Every control is hidden first, so each call starts from a clean state; the labels and
        // buttons are hidden by zero scale, while BtnApplied is turned inactive.
        lblStopRecruit.transform.localScale = Vector3.zero;
        BtnApply.transform.localScale = Vector3.zero;
        BtnJoin.transform.localScale = Vector3.zero;
        NGUITools.SetActive(BtnApplied, false);

        // A player who is already in a guild (non-empty GuildID) sees none of the controls.
        if (LocalCache.Gamer.GuildData.GuildID != Guid.Empty)
        {
            return;
        }

        //到这里说明玩家没加入公会

        if (hasApply)
        {
            // A pending application takes priority over the guild's recruit status.
            NGUITools.SetActive(BtnApplied, true);
            return;
        }

        // Any status other than these three leaves all controls hidden.
        if (status == GuildApplyStatus.Forbidden)
        {
            lblStopRecruit.transform.localScale = Vector3.one;
        }
        else if (status == GuildApplyStatus.OnlyApply)
        {
            BtnApply.transform.localScale = Vector3.one;
        }
        else if (status== GuildApplyStatus.DirectlyJoin)
        {
            BtnJoin.transform.localScale = Vector3.one;
        }
    }



    void onApplyClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.GuildJoin, GuildID);
    }

    void onJoinClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.GuildJoin, GuildID);
    }
}




/// <summary>
/// 公会红包和公会留言显示
/// </summary>
public class GuildMsgItem : ChatMsgItem
{
    /// <summary>
    /// setTitle indexes this list: 0 for Leader, 1 for Governor, 2 for Normal.
    /// </summary>
    public List<Transform> listTitles;

    /// <summary>
    /// 公会留言
    /// </summary>
    public Transform transIWant;
    /// <summary>
    /// Fixed slots for requested materials; renewIWang hides, by zero scale, every slot beyond the
    /// material count.
    /// </summary>
    public List<GuildIWantMsgFragItem> ListIWantItems;

    public UILabel txtIWantName;
    public GameObject BtnDetail;

    public UILabel txtExpireTime;

    public UILabel txtHelpStatus;



    /// <summary>
    /// 玩家给予的记录
    /// </summary>
    GuildTreasuremapDonateMessage curWantMsg = null;

    /// <summary>
    /// GuildMsgTab sets this only on donation-capable rows. Besides being called after removal, it
    /// must be set before renewIWang or RenewGiveStatus will remove a completed request.
    /// </summary>
    public Action<GuildMsgItem> OnRemoveNotify;

    GuildGamerDisplay gamerDisplay;

    public UISprite guildTitleSprite;

    public UILabel guildTitleLabel;

    /// <summary>
    /// Remaining time counted down by one on each _refreshTime call; a value at or below zero
    /// removes the row.
    /// </summary>
    private int _remainTime;

    protected override void Start()
    {
        base.Start();

        UIEventListener.Get(BtnDetail).onClick = OnDetailClick;

        // Each material slot sends its icon click to OnDonateClick.
        for (int i = 0, imax = ListIWantItems.Count; i < imax; i++)
        {
            ListIWantItems.Get(i).OnIconClickAction = OnDonateClick;
        }
        // Binding lets the Observer-tagged methods below receive events; OnDestroy unbinds and
        // cancels the countdown task.
        ClientNotifier.GetInstance().Bind(this);
    }

    private void OnDestroy()
    {
        TimerManager.RemoveTask(_refreshTime);
        ClientNotifier.GetInstance().Unbind(this);
    }

    /// <summary>
    /// 设置公会留言和聊天内容
    /// </summary>
    /// <param name="obj"></param>
    public void SetData(object obj)
    {
        // Both kinds of state are cleared first, so a reused row keeps nothing from its previous
        // message type.
        curWantMsg = null;
        chatMsg = null;

        IGuildMessage msg = (IGuildMessage)obj;
        if (msg == null)
        {
            return;
        }
        CurGamer = GuildUIHelper.GetGamerID(msg);
        // Only these two message types fill the row; any other IGuildMessage leaves both states
        // cleared.
        if (msg is GuildTreasuremapDonateMessage)
        {
            renewIWang((GuildTreasuremapDonateMessage)obj);
        }
        else if (msg is GuildChatMessage)
        {
            renewChat((GuildChatMessage)obj);
        }
    }

    public GuildTreasuremapDonateMessage GetData()
    {
        return curWantMsg;
    }

    void renewIWang(GuildTreasuremapDonateMessage msg)
    {
        // A null message or ItemID 0 returns before curWantMsg is set, so the row stays without
        // donation state.
        if (msg == null || msg.ItemID == 0)
        {
            return;
        }
        curWantMsg = msg;
        txtIWantName.text = msg.Data.Name;
        // Messages from today show the time of day and older ones show the date.
        if (DateTimeHelper.IsToday(msg.Date))
        {
            txtTime.text = msg.Date.ToString("HH:mm:ss");
        }
        else
        {
            txtTime.text = msg.Date.ToString("yyyy-MM-dd");
        }

        var wantItemList = ItemHelper.ToItemList(msg.Data.MaterialList);
        // Slot i shows material i; with 2 materials and 4 slots, slots 0–1 are filled and slots
        // 2–3 are hidden.
        for (int i = 0, imax = ListIWantItems.Count; i < imax; i++)
        {
            var wantItem = ListIWantItems.Get(i);
            if (wantItemList.Count > i)
            {
                wantItem.SetData(wantItemList.Get(i));
                wantItem.RenewData(msg.DonateList);
                wantItem.transform.localScale = Vector3.one;
            }
            else
            {
                wantItem.transform.localScale = Vector3.zero;
            }
        }

        // A completed request is removed at once. Unity's Destroy takes effect at the end of the
        // frame, so the calls below still run on this object.
        if (curWantMsg.HasComplete && OnRemoveNotify != null)
        {
            RemoveMsgItem();
        }

        // renewTime can also remove the row if the request has already expired.
        renewTime();
        RenewGiveStatus();
        RenewGamerData();
    }

    void renewChat(GuildChatMessage msg)
    {
        chatMsg = msg;

        // Chat rows hide the whole donation section and clear the help status below.
        UnityHelper.SetGOActive(transIWant.gameObject, false);
        txtMsgLabel.text = msg.Content;
        if (DateTimeHelper.IsToday(msg.Date))
        {
            txtTime.text = msg.Date.ToString("HH:mm:ss");
        }
        else
        {
            txtTime.text = msg.Date.ToString("yyyy-MM-dd");
        }
        RenewGamerData(msg);
        txtHelpStatus.text = string.Empty;
    }

    /// <summary>
    /// With a message, head, name and level come from it; when curWantMsg is set, those fields are
    /// overwritten from it, and slot donations and the title badge are refreshed. A call with no
    /// argument, such as GuildMsgTab.RenewGamerList, runs only the donation part.
    /// </summary>
    public override void RenewGamerData(ChatMessage msg = null)
    {
        if (msg != null)
        {
            playerHead.SetData(msg.Avatar.ToString(), msg.AvatarAura, msg.VIPLevel);
            txtName.text = msg.GamerName;
            txtLevel.text = msg.GamerLevel + "" + TranslationHelper.Translate("Msg_J") + "";
        }


        if (curWantMsg != null)
        {
            for (int i = 0, imax = ListIWantItems.Count; i < imax; i++)
            {
                var wantItem = ListIWantItems.Get(i);
                wantItem.RenewData(curWantMsg.DonateList);
            }
            playerHead.SetData(curWantMsg.Avatar.ToString(), curWantMsg.AvatarAura, curWantMsg.VIPLevel);
            txtName.text = curWantMsg.GamerName;
            txtLevel.text = curWantMsg.GamerLevel + TranslationHelper.Translate("Msg_J");
            setTitle(curWantMsg.Title);
        }
    }

    public void RemoveMsgItem()
    {
        // Deactivates the row and moves it up to its grandparent before destroying it, then tells
        // the owner, whose handler removes it from listMsgItem and repositions the table.
        gameObject.SetActive(false);
        transform.parent = transform.parent.parent;
        Destroy(gameObject);
        if (OnRemoveNotify != null)
        {
            OnRemoveNotify(this);
        }
    }

    /// <summary>
    /// 刷新下帮助状态
    /// </summary>
    public override void RenewGiveStatus()
    {
        if (curWantMsg == null)
        {
            return;
        }
        // The local player's position in DonateList picks the text: findIndex + 1 goes to
        // GetLoumaNumber, so the first donor passes 1, shown in orange (229,170,104). A player not
        // in the list gets the green (162,255,0) text.
        var findIndex = curWantMsg.DonateList.FindIndex(t => t.GamerID.ToString() == LocalCache.Gamer.GamerID);
        if (findIndex != -1)
        {
            txtHelpStatus.text = string.Format(TranslationHelper.Translate("Msg_YTJSP") + "“{0}”", UIHelper.GetLoumaNumber(findIndex + 1));
            txtHelpStatus.color = UIHelper.CreateColor(this, 229, 170, 104, 255);
        }
        else
        {
            txtHelpStatus.color = UIHelper.CreateColor(this, 162, 255, 0, 255);
            txtHelpStatus.text = TranslationHelper.Translate("Msg_ZZQQPH") + "";
        }

        for (int i = 0, imax = ListIWantItems.Count; i < imax; i++)
        {
            var wantItem = ListIWantItems.Get(i);
            wantItem.RenewData(curWantMsg.DonateList);
        }


        // Same rule as in renewIWang: removal happens only when a listener is attached.
        if (curWantMsg.HasComplete && OnRemoveNotify != null)
        {
            RemoveMsgItem();
        }
    }

    void renewTime()
    {
        if (curWantMsg != null)
        {
            // A remaining time at or below zero removes the row at once; otherwise a TimerManager
            // task with interval 1 is added and the label is filled.
            _remainTime = (int)TimeHelper.GetRemainTime(curWantMsg.ExpritedDate);
            if (_remainTime > 0)
            {
                TimerManager.AddTask(1, _refreshTime);

                txtExpireTime.text = TimeHelper.GetRemainTimeStr3(_remainTime);
            }
            else
            {
                RemoveMsgItem();
            }
        }
    }

    void _refreshTime()
    {
        // For example 3 → 2 → 1 → 0: at 0 the label shows GetRemainTimeStr3(0) and the row removes
        // itself.
        _remainTime--;
        txtExpireTime.text = TimeHelper.GetRemainTimeStr3(_remainTime);
        if (_remainTime <= 0)
        {
            RemoveMsgItem();
        }
    }

    void OnDonateClick(Item item)
    {
        if (curWantMsg != null)
        {
            // A material already in DonateList is ignored, and so is a request made by the local
            // player, who gets a waiting message instead. Otherwise GuildIGive is sent with the
            // request's UniqueID and the item ID.
            var has = curWantMsg.DonateList.Has(t => t.ItemID == item.ItemID);
            if (has)
            {
                return;
            }

            if (curWantMsg.GamerID.ToString() == LocalCache.Gamer.GamerID)
            {
                UIManager.ShowTransMessage(this, "Msg_WaittingOtherHelp");
                return;
            }
            ClientHelper.SendRequest(this, GameRequestType.GuildIGive, curWantMsg.UniqueID, item.ItemID);
        }
    }

    void OnDetailClick(GameObject go)
    {
        var wantTimes = LocalCache.Gamer.GuildData.DailyWantTimes;
        // Shows today's want count against the maximum allowed for the level of MyGuildDetail, in
        // a tip placed to the left of the button.
        string msg = string.Format(TranslationHelper.Translate("Msg_GuildTip1"), wantTimes, GuildUIHelper.GetMaxDailyWantTimes(GuildCache.Instance.MyGuildDetail.Level));
        Tip.ShowNormalTip(TranslationHelper.Translate("Msg_GuildTip2"), msg, go, TipPosition.LeftAbreast);
    }
    void setTitle(Title title)
    {
        // Hides every badge first, so any Title value outside the three cases leaves all of them
        // hidden.
        listTitles.ForEach(t => t.transform.localScale = Vector3.zero);
        switch (title)
        {
            case Title.Leader:
                listTitles.Get(0).transform.localScale = Vector3.one;
                break;
            case Title.Governor:
                listTitles.Get(1).transform.localScale = Vector3.one;
                break;
            case Title.Normal:
                listTitles.Get(2).transform.localScale = Vector3.one;
                break;
        }
    }

    public override string GetUniqueID()
    {
        // Chat rows return null, and their RenewGiveStatus returns early anyway, so only donation
        // rows react to matching events.
        if (curWantMsg != null)
        {
            return curWantMsg.UniqueID.ToString();
        }
        return null;
    }

    /// <summary>
    /// Refreshes only the row whose request UniqueID equals the event's first string argument.
    /// </summary>
    [Observer(GameLogType.Guild_Want)]
    public void OnGuildDonateMsgRenew(GameEvent evt)
    {
        var uniqueID = evt.GetString(0);
        if (uniqueID == GetUniqueID())
        {
            RenewGiveStatus();
        }
    }


    /// <summary>
    /// Any deposit gain or payment refreshes the help status of every donation row.
    /// </summary>
    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnDepositPay(GameEvent evt)
    {
        if (curWantMsg !=null)
        {
            RenewGiveStatus();
        }
    }
}




/// <summary>
/// A guild message feed: it requests events newer than the last cached message, reads them from
/// GuildCache, and builds one row per message under transOuter in a UITable. It keeps at most
/// MaxMsgNum chat or donation rows and, separately, MaxMsgNum system rows by destroying the oldest,
/// then scrolls so that the last created row is in view.
/// </summary>
public class GuildMsgTab : MonoBehaviour
{

    /// <summary>
    /// Caps the slice passed to renewMsgList and, separately, the sizes of listMsgItem and
    /// listSystemItem.
    /// </summary>
    const int MaxMsgNum = 30;

    /// <summary>
    /// 留言Item
    /// </summary>
    public UITable TableOuter;
    public Transform transOuter;
    public UIInput txtMsg;
    public GameObject BtnMsg;
    public UIScrollView mScrollView;

    public ChatSendMsgBtn BtnTalk;

    /// <summary>
    /// The row created most recently, which moveBottom uses as the scroll target.
    /// </summary>
    Transform lastItem = null;

    /// <summary>
    /// Date of the newest message taken into the feed, passed to GetMsgList; renewMsgList moves it
    /// forward.
    /// </summary>
    DateTime curTime = DateTime.MinValue;

    List<ChatMsgItem> listMsgItem = new List<ChatMsgItem>();

    List<GuildSystemMsgItem> listSystemItem = new List<GuildSystemMsgItem>();

    //description time label position
    Vector3 curPos = new Vector3(0, -668, 0);

    void Start()
    {
        UIEventListener.Get(BtnMsg).onClick = OnMsgClick;

        // Start resets curTime to MinValue, so the first RenewMsgData asks the cache from the
        // earliest date.
        curTime = DateTime.MinValue;
        RenewMsgData();
        BtnTalk.channelTag = GuildCache.Instance.ChatTag;
    }

    void OnEnable()
    {
        // Subscribed only while enabled and removed again in OnDisable, so the handler is never
        // added twice.
        mScrollView.onDragFinished += OnDrageFinishedHandler;
    }

    void OnDisable()
    {
        mScrollView.onDragFinished -= OnDrageFinishedHandler;
    }

    /// <summary>
    /// initialize the data 
    /// </summary>
    public void InitData()
    {
        queryList();
    }

    private void queryList()
    {
        GuildCache.Instance.IsQueryGuildEvent = true;
        if (GuildCache.Instance.ListMessage.Count == 0)
        {
            curTime = DateTime.MinValue;
        }
        else
        {
            // Asks only for events after the newest cached message; an empty cache asks from
            // MinValue.
            curTime = GuildCache.Instance.ListMessage.LastOrDefault().Date; ;
        }
        ClientHelper.SendRequest(this, GameRequestType.GuildQueryEventList, curTime);
    }

    public void RenewMsgData()
    {
        // Nothing is read while inactive, and curTime does not move.
        if (!isActiveAndEnabled)
        {
            return;
        }

        var listMsg = GuildCache.Instance.GetMsgList(curTime);


        // Only the newest 30 are shown: 45 messages give GetRange(15, 30), indexes 15–44, while 30
        // or fewer pass through unchanged.
        int count = listMsg.Count;

        //max msgs to 30
        var listLastest = count > MaxMsgNum ? listMsg.GetRange(count - MaxMsgNum, MaxMsgNum) : listMsg;

        renewMsgList(listLastest);
    }

    public void RenewGamerList()
    {
        listMsgItem.ForEach(t => t.RenewGamerData());
    }

    public void RenewGiveMsg()
    {
        // ToList iterates a copy, because RenewGiveStatus can remove a row, and its OnRemoveNotify
        // handler removes that row from listMsgItem during the loop.
        listMsgItem.ToList().ForEach(t => t.RenewGiveStatus());
    }

    void OnRemoveNotifyHandler(GuildMsgItem item)
    {
        UnityHelper.SetGOActive(item, false);
        listMsgItem.Remove(item);
        UnityHelper.RepositionUITable(transOuter.gameObject);
    }

    /// <summary>
    /// get the new msg
    /// </summary>
    void renewMsgList(List<IGuildMessage> listMsg)
    {
        if (listMsg == null || listMsg.Count == 0)
        {
            return;
        }
        // Sender IDs are sent to the cache query before the rows are built.
        var listGamerID = listMsg.Select(t => GuildUIHelper.GetGamerID(t)).ToList();
        GuildCache.Instance.QueryGameDisplay(listGamerID);
        // Moves curTime to the last message's date, so the next RenewMsgData continues after it.
        curTime = listMsg.LastOrDefault().Date;
        // System rows get a running index that starts after the existing system rows.
        int systemIndex = listSystemItem.Count;
        for (int i = 0, imax = listMsg.Count; i < imax; i++)
        {
            IGuildMessage msg = listMsg.Get(i);

            // Any type other than TreasuremapDonate, Chat or Want is shown as a system notice.
            if (msg.Type != GuildMessageType.TreasuremapDonate&&msg.Type!=GuildMessageType.Chat&&msg.Type !=GuildMessageType.Want)
            {
                //system info
                GuildSystemMsgItem item = _getSystemItem(systemIndex);
                item.SetData(msg);
                systemIndex++;
            }
            else if (msg.Type == GuildMessageType.Chat)//peer chat info
            {
                ChatMsgItem item = null;
                // The player's own messages use the right-hand prefab and everyone else's use the
                // left-hand one.
                if (!GuildUIHelper.IsMine(msg))
                {
                    item = _getMsgLeftItem();
                }
                else
                {
                    item = _getMsgRightItem();
                }
                item.SetData(msg);
            }
            else //greet and want info
            {
                GuildMsgItem item = null;
                if (!GuildUIHelper.IsMine(msg))
                {
                    item = _getLeftItem();
                }
                else
                {
                    item = _getRightItem();
                }
                item.SetData(msg);
            }
        }

        // StartCoroutine cannot run on an inactive object, so an inactive tab lays out at once; an
        // active one waits a frame in the coroutine.
        if (isActiveAndEnabled)
        {
            StartCoroutine(yieldToResposition());
        }
        else
        {
            TableOuter.Reposition();
            moveBottom();
        }
    }

    IEnumerator yieldToResposition()
    {
        yield return 0;

        TableOuter.Reposition();
        moveBottom();
    }

    void moveBottom()
    {
        if (lastItem != null)
        {
            // For example, curPos.y −668, last row y −700, scroll view y 0 and height 22 give
            // delta.y = 54, so the content moves by 54; zero or a negative value leaves it in
            // place.
            var delta = curPos - lastItem.localPosition - mScrollView.transform.localPosition + new Vector3(0, _getHeight(lastItem), 0);
            if (delta.y > 0)
            {
                mScrollView.MoveRelative(delta);
            }
        }
    }

    int _getHeight(Transform item)
    {
        if (item.GetComponent<GuildMsgItem>() != null)
        {
            // GuildMsgItem rows report their background sprite height, and every other row counts
            // as 22.
            return item.GetComponent<GuildMsgItem>().spBG.height;
        }
        return 22;
    }

    #region event predefined

    void OnMsgClick(GameObject go)
    {
        var text = txtMsg.value;
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        // Sends on the guild chat channel and clears the input; an empty input sends nothing.
        ChatManager.SendTextMessage(GuildCache.Instance.ChatTag, txtMsg.value);
        txtMsg.value = string.Empty;
    }

    void OnDrageFinishedHandler()
    {
        // A y constrain offset of at most 1 after a drag fetches newer events through queryList.
        var offset = mScrollView.panel.CalculateConstrainOffset(mScrollView.bounds.min, mScrollView.bounds.min);
        if (offset.y <= 1)
        {
            queryList();
        }
    }
    #endregion

    #region create instance

    /// <summary>
    /// Once 30 rows exist, each factory destroys the oldest chat or donation row, creates its
    /// prefab under transOuter, appends it and records it as lastItem.
    /// </summary>
    ChatMsgItem _getMsgRightItem()
    {
        int i = listMsgItem.Count;
        if (i >= MaxMsgNum)
        {
            Destroy(listMsgItem.Get(0).gameObject);
            listMsgItem.RemoveAt(0);
        }

        ChatMsgItem item = UnityHelper.CreateContent<ChatMsgItem>(this,
            "UI/Components/Chat/ChatMsgRightItem", transOuter);

        listMsgItem.Add(item);
        lastItem = item.transform;

        return item;
    }

    ChatMsgItem _getMsgLeftItem()
    {
        int i = listMsgItem.Count;
        if (i >= MaxMsgNum)
        {
            Destroy(listMsgItem.Get(0).gameObject);
            listMsgItem.RemoveAt(0);
        }
        ChatMsgItem item = UnityHelper.CreateContent<ChatMsgItem>(this,
            "UI/Components/Chat/ChatMsgLeftItem", transOuter);
        listMsgItem.Add(item);
        lastItem = item.transform;
        return item;
    }

    GuildMsgItem _getRightItem()
    {
        int i = listMsgItem.Count;
        if (i >= MaxMsgNum)
        {

            Destroy(listMsgItem.Get(0).gameObject);
            listMsgItem.RemoveAt(0);
        }

        GuildMsgItem item = UnityHelper.CreateContent<GuildMsgItem>(this,
            "UI/Components/Guild/GuildMsgRightItem", transOuter);
        listMsgItem.Add(item);
        // Donation rows also get OnRemoveNotify, so they can take themselves out of listMsgItem.
        item.OnRemoveNotify = OnRemoveNotifyHandler;
        lastItem = item.transform;

        return item;
    }

    GuildMsgItem _getLeftItem()
    {
        int i = listMsgItem.Count;
        if (i >= MaxMsgNum)
        {
            Destroy(listMsgItem.Get(0).gameObject);
            listMsgItem.RemoveAt(0);
        }

        GuildMsgItem item = UnityHelper.CreateContent<GuildMsgItem>(this,
            "UI/Components/Guild/GuildMsgLeftItem", transOuter);
        listMsgItem.Add(item);
        item.OnRemoveNotify = OnRemoveNotifyHandler;
        lastItem = item.transform;

        return item;
    }

    GuildSystemMsgItem _getSystemItem(int index)
    {
        // From 30 notices on, the oldest is destroyed and dropped, so the new one is added at the
        // bottom.
        if (listSystemItem.Count >= MaxMsgNum)
        {
            Destroy(listSystemItem.Get(0).gameObject);
            listSystemItem.RemoveAt(0);
        }
        // The row is not added to listSystemItem here; that list is passed to
        // UnityHelper.CreateComponent together with the index.
        GuildSystemMsgItem item = UnityHelper.CreateComponent<GuildSystemMsgItem>(listSystemItem,
            index, "UI/Components/Guild/GuildSystemMsgItem", transOuter);

        lastItem = item.transform;
        return item;
    }
    #endregion

}




/// <summary>
/// A row for one pending join application: it shows avatar, power and how long ago the request was
/// made, and sends a refuse or approve request with the applicant's GamerID.
/// </summary>
public class GuildPlayerApplyItem : LoopItem
{
    public GamerAvatarIcon avtarIcon;
    public UILabel txtLoginTime;
    public UILabel txtPower;
    public GameObject BtnRefuse;
    public GameObject BtnAgree;

    ApplyGamer _applyData;

    void Start()
    {
        UIEventListener.Get(BtnRefuse).onClick = onRefuseClick;
        UIEventListener.Get(BtnAgree).onClick = onAgreeClick;

    }

    public override void SetData(object obj)
    {
        ApplyGamer data = (ApplyGamer)obj;
        _applyData = data;
        renewData(data);
    }

    void renewData(ApplyGamer data)
    {
        // Avatar and AvatarAura are stored as strings and parsed with int.Parse, which throws on
        // text that is not a number.
        avtarIcon.SetNormal(int.Parse(data.Avatar), data.VIPLevel, int.Parse(data.AvatarAura));
        // The name and level labels are optional on the icon and are filled only when present.
        if (avtarIcon.NameLabel != null)
            avtarIcon.NameLabel.text = data.Name;
        if (avtarIcon.LevelLabel != null)
            avtarIcon.LevelLabel.text = string.Format("{0}" + TranslationHelper.Translate("Msg_J"), data.Level);

        txtPower.text = data.Fighting.ToString();



        txtLoginTime.text = TimeHelper.GetLastTime(data.RequestTime);
    }

    void onRefuseClick(GameObject go)
    {
        // _applyData stays null until SetData runs, so clicks before that do nothing.
        if (_applyData != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.GuildRefuseApply, _applyData.GamerID);
        }
    }

    void onAgreeClick(GameObject go)
    {
        if (_applyData != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.GuildApproval, _applyData.GamerID);
        }
    }
}
