/*
 * Keeps the client's guild state in one lazily created instance. It holds the player's guild
 * detail and member record, lists of guilds, members, applications and events, and a date-ordered
 * ListMessage that merges chat with operation, donation and replay messages. Network replies feed
 * it through the Add and Renew methods, which replace entries by GuildID or GamerID. The query
 * methods either answer from the cache or send a request through GuildUI.Content and return what
 * is known so far. Changes that an open guild window should see are announced through
 * ClientNotifier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GuildCache
{
    /// <summary>
    /// Set only by the Instance getter on first access, which also registers the prune timer
    /// through the constructor.
    /// </summary>
    private static GuildCache _instance;

    //工会窗口是否打开
    public bool IsGuildOpen = false;
    public bool IsGuildShopNeedRefresh = false;
    /// <summary>
    /// Raised by QueryGuildEventList while an event-list request is out, and lowered by
    /// AddGuildEvent when the reply is stored.
    /// </summary>
    public bool IsQueryGuildEvent = false;

    //我的工会详细信息
    public GuildDetailDisplay MyGuildDetail;
    //我的工会角色详细
    public GuildGamerDisplay MyGuildGamer;
    public bool HasNewApply = false;


    //公会工会简略列表
    public List<GuildDisplay> ListGuildDisplay = new List<GuildDisplay>();
    //所有公会详细
    public List<GuildDetailDisplay> ListGuildDetail = new List<GuildDetailDisplay>();
    //我的工会申请中的角色列表
    public List<ApplyGamer> ListGuildApply = new List<ApplyGamer>();
    //操作消息
    public List<GuildOperateMessage> ListOperatorMsg = new List<GuildOperateMessage>();
    //许愿
    public List<GuildTreasuremapDonateMessage> ListDonateMsg = new List<GuildTreasuremapDonateMessage>();
    //公会聊天消息列表
    public List<IGuildMessage> ListMessage = new List<IGuildMessage>();
    //回放消息
    public List<GuildReplayMessage> ListReplayMsg = new List<GuildReplayMessage>();

    //公会成员详细列表
    public List<GuildGamerDisplay> ListCacheGuildGamer = new List<GuildGamerDisplay>();
    //查询角色详细列表
    private List<Guid> cache_QueryGamerIDs = new List<Guid>();

    //申请过的公会List
    public List<string> SendApplyGuildList = new List<string>();

    //请求过成员列表的Guild
    public List<Guid> ListCacheQueryMemberGuildIDs = new List<Guid>();

    /// <summary>
    /// Holds the date sent with the last event-list request: the newest cached message date, or
    /// DateTime.MinValue when ListMessage is empty.
    /// </summary>
    private DateTime curTime = DateTime.MinValue;
    public GuildCache()
    {
        // Registered here, so the prune is scheduled once, when Instance first builds the cache.
        TimerManager.AddTask(600, clearGamerCache);
    }

    public static GuildCache Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GuildCache();
            }
            return _instance;
        }
    }

    public String GuildID
    {
        // Read live from LocalCache, so this value and ChatTag follow the player's current
        // GuildID; Clear resets that ID to Guid.Empty.
        get { return LocalCache.Gamer.GuildData.GuildID.ToString(); }
    }
    public string ChatTag
    {
        // Both chat add methods drop any message whose tag differs from this value.
        get { return string.Format(GlobalVar.ChannelGuild, GuildID); }
    }
    public bool HasGuild
    {
        get { return LocalCache.Gamer.GuildData.GuildID != Guid.Empty; }
    }


    void clearGamerCache()
    {
        // Keeps only the local player's own entry, so the record behind MyGuildGamer survives
        // while other members are dropped; their guilds are no longer marked as queried, so
        // QueryGuildGamerList asks for them again.
        ListCacheGuildGamer.RemoveAll(t => t.GamerID.ToString() != LocalCache.Gamer.GamerID);
        ListCacheQueryMemberGuildIDs.Clear();

    }

    public void Clear()
    {
        // Resets the player's guild ID as well, so HasGuild turns false and ChatTag no longer
        // matches the old channel.
        LocalCache.Gamer.GuildData.GuildID = Guid.Empty;
        MyGuildDetail = null;
        MyGuildGamer = null;

        ListGuildDetail.Clear();
        ListGuildDisplay.Clear();
        ListCacheGuildGamer.Clear();
        ListMessage.Clear();
        ListOperatorMsg.Clear();
        ListDonateMsg.Clear();
        ListGuildApply.Clear();
        SendApplyGuildList.Clear();
        ListCacheQueryMemberGuildIDs.Clear();
    }
    //更新工会列表
    public void AddGuildList(List<GuildDisplay> listGuild)
    {
        // Merges by GuildID: a new guild is appended and a known one is replaced in place, so
        // order stays stable. For example, cache [A,B] with input [B',C] gives [A,B',C].
        for (int i = 0, max = listGuild.Count; i < max; i++)
        {
            var guild = listGuild.Get(i);
            var find = ListGuildDisplay.Find(t => t.GuildID == guild.GuildID);
            if (find == null)
            {
                ListGuildDisplay.Add(guild);
            }
            else
            {
                ListGuildDisplay[ListGuildDisplay.IndexOf(find)] = guild;
            }
        }
    }

    public void RenewGamerDisplay(Guid guildID, List<GuildGamerDisplay> displayList, int lastIndex)
    {
        // Marks the guild as queried before adding members, so QueryGuildGamerList serves it from
        // cache until the next prune.
        ListCacheQueryMemberGuildIDs.Add(guildID);
        for (int i = 0, max = displayList.Count; i < max; i++)
        {
            AddGuildGamerDisplay(displayList.Get(i));
        }
    }

    public void AddGuildGamerDisplay(GuildGamerDisplay display)
    {
        if (display == null)
        {
            return;
        }
        // Removing the earlier record with the same GamerID keeps one entry per player; the newest
        // copy goes to the end.
        ListCacheGuildGamer.RemoveAll(t => t.GamerID == display.GamerID);
        ListCacheGuildGamer.Add(display);
        // GamerID is a Guid here but a string in LocalCache, hence the ToString comparison.
        if (display.GamerID.ToString() == LocalCache.Gamer.GamerID)
        {
            MyGuildGamer = display;
        }
        // Every accepted record is also passed to ChatCache in simple form.
        ChatCache.Instance.AddGamerDisplay(GamerHelper.ToSimpleDisplay(display));
    }

    public GuildGamerDisplay GetGamerDisplay(Guid gamerID)
    {
        return ListCacheGuildGamer.Find(t => t.GamerID == gamerID);
    }

    public GuildGamerDisplay GetGamerDisplay(string name)
    {
        // Returns the first record with that name; names are not checked for uniqueness here.
        return ListCacheGuildGamer.Find(t => t.GamerName == name);
    }

    public List<GuildGamerDisplay> QueryGuildGamerList(Guid GuildID, int lastIndex)
    {
        // For a guild not yet marked by RenewGamerDisplay, a request is sent and the caller gets
        // an empty list now, so it must read again once the reply is stored.
        if (ListCacheQueryMemberGuildIDs.IndexOf(GuildID) == -1)
        {
            ClientHelper.SendRequest(GuildUI.Content, GameRequestType.GuildQueryGamerList, GuildID, lastIndex);
            return new List<GuildGamerDisplay>();
        }

        List<GuildGamerDisplay> result = ListCacheGuildGamer.Where(t => t.GuildID == GuildID).ToList();

        // For the player's own guild, having fewer cached members than MemberNumber triggers
        // another request, but the partial list is still returned. For example, MemberNumber 30
        // with 25 cached returns 25 entries and sends a request.
        if (MyGuildDetail != null&&GuildID==MyGuildDetail.GuildID&&MyGuildDetail.MemberNumber > result.Count)
        {
            ClientHelper.SendRequest(GuildUI.Content, GameRequestType.GuildQueryGamerList, GuildID, lastIndex);
        }
        return result;
    }

    public GuildDetailDisplay GetGuildDetail(Guid guildID)
    {
        return ListGuildDetail.Find(t => t.GuildID == guildID);
    }

    public void AddGuildDetail(GuildDetailDisplay display)
    {
        if (display == null)
        {
            return;
        }
        ListGuildDetail.RemoveAll(t => t.GuildID == display.GuildID);
        ListGuildDetail.Add(display);
        // When the stored detail is the player's own guild, it becomes MyGuildDetail. If the guild
        // window is open, the player's own member record is also requested.
        if (display.GuildID ==LocalCache.Gamer.GuildData.GuildID)
        {
            MyGuildDetail = display;
            if (IsGuildOpen)
            {
                string ids = ";";
                // Joining a one-element array with ";" yields only the player's ID, with no
                // separator.
                ids = string.Join(ids, new List<String> { LocalCache.Gamer.GamerID }.ToArray());
                ClientHelper.SendRequest(GuildUI.Content, GameRequestType.GuildQueryGamerDisplay,
                                         LocalCache.Gamer.GuildData.GuildID, ids);
            }
        }
    }

    public void MemberLeave(string gamerID)
    {
        ListCacheGuildGamer.RemoveAll(t => t.GamerID.ToString() == gamerID);
        // A match means the local player left, so all guild state is wiped and an open window
        // reloads. For another member, their donation and operation entries are removed, but their
        // items already in ListMessage stay.
        if (LocalCache.Gamer.GamerID == gamerID)
        {
            Clear();

            if (IsGuildOpen)
            {
                GuildUI.Content.InitData();
            }
        }
        else
        {
            ListDonateMsg.RemoveAll(t => t.GamerID.ToString() == gamerID);
            ListOperatorMsg.RemoveAll(t => t.GamerID.ToString() == gamerID);
        }
    }

    public void RenewWant(Guid uniqueId, GuildTreasuremapDonateMessage _want)
    {
        // Updates the donation list in ListDonateMsg and in ListMessage, matched by unique ID.
        // When either list lacks the entry, _want itself is appended to that list.
        var find = ListDonateMsg.Find(t => t.UniqueID == uniqueId);
        if (find != null)
        {
            find.DonateList = _want.DonateList;
            GuildUIHelper.CheckComplete(find);
        }
        else
        {
            ListDonateMsg.Add(_want);
        }

        var findMsg = ListMessage.Find(t => GuildUIHelper.GetUniqueID(t) == uniqueId);

        if ((findMsg != null) && (findMsg is GuildTreasuremapDonateMessage))
        {
            GuildTreasuremapDonateMessage want = (GuildTreasuremapDonateMessage)findMsg;
            want.DonateList = _want.DonateList;
            GuildUIHelper.CheckComplete(want);
        }
        else
        {
            ListMessage.Add(_want);
        }
    }

    public void RenewGuildGamerDontate(Guid guildID, Guid gamerID, int total, int daily)
    {
        // Only a cached member is updated; an unknown gamerID changes nothing.
        GuildGamerDisplay property = GetGamerDisplay(gamerID);
        if (property != null)
        {
            property.DailyDonation = daily;
            property.TotalDonation = total;
        }
    }

    public void RenewGamerTitle(string gamerID, Title title, Guid guildID)
    {
        // The ID arrives as a string and is parsed; a string that is not a Guid makes new Guid
        // throw before any lookup.
        GuildGamerDisplay property = GetGamerDisplay(new Guid(gamerID));
        if (property != null)
        {
            property.Title = title;
        }
    }

    public void RenewGuildMemberNum(int changeNum)
    {
        if (MyGuildDetail != null)
        {
            MyGuildDetail.MemberNumber += changeNum;
            // Clamped so the count never drops below 1: 3 with changeNum -5 gives -2, then 1.
            MyGuildDetail.MemberNumber = Math.Max(1, MyGuildDetail.MemberNumber);
        }
    }

    //添加公会聊天
    public void AddGuildChatMsgList(string tag, List<ChatMessage> listMsg)
    {
        if (tag != ChatTag)
        {
            return;
        }
        List<IGuildMessage> result = listMsg.Select(t => (IGuildMessage)new GuildChatMessage(t)).ToList();
        ListMessage.AddRange(result);
        // With DistinctGuildMsgComparer, messages count as duplicates only when their ToString
        // hashes match and their Dates are equal; Distinct keeps the first one before the list is
        // sorted again by Date.
        ListMessage = ListMessage.Distinct(new DistinctGuildMsgComparer()).ToList();
        ListMessage = ListMessage.OrderBy(t => t.Date).ToList();
        // The notification is sent only when a guild window is showing.
        if (IsGuildOpen || WindowManager.IsWindowOpened(WindowType.Association))
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GuildChatMsgList, null);
        }
    }

    //添加事故投稿回放
    public void AddGuildEvent(List<GuildOperateMessage> listOperate, List<GuildTreasuremapDonateMessage> listDonate, List<GuildReplayMessage> listReplay)
    {
        IsQueryGuildEvent = false;
        // Drops incoming items that are already cached: operations by equal Date, and donations
        // and replays by UniqueID. The input lists are changed in place, and only new items reach
        // the typed lists and ListMessage.
        listOperate.RemoveAll(t => ListOperatorMsg.Has(i => i.Date == t.Date));
        listDonate.RemoveAll(t => ListDonateMsg.Has(i => i.UniqueID == t.UniqueID));
        listReplay.RemoveAll(t => ListReplayMsg.Has(i => i.UniqueID == t.UniqueID));

        List<IGuildMessage> listGuildMsg = listOperate.Select(t => (IGuildMessage)t).ToList();
        listGuildMsg.AddRange(listDonate.Select(t => (IGuildMessage)t).ToList());
        listGuildMsg.AddRange(listReplay.Select(t => (IGuildMessage)t).ToList());

        ListOperatorMsg.AddRange(listOperate);
        ListDonateMsg.AddRange(listDonate);
        ListReplayMsg.AddRange(listReplay);

        ListMessage.AddRange(listGuildMsg);
        // This Distinct uses the default equality of the message objects, not the Date comparer
        // used for chat.
        ListMessage = ListMessage.Distinct().ToList();
        ListMessage = ListMessage.OrderBy(t => t.Date).ToList();

        if (IsGuildOpen || WindowManager.IsWindowOpened(WindowType.Association))
        {
            ClientNotifier.GetInstance().NotifyAll(GameLogType.GuildChatMsgList, null);
        }
    }

    public void AddGuildChatMsg(string tag, ChatMessage chatMsg)
    {
        if (tag != ChatTag)
        {
            return;
        }

        // A single message is appended without de-duplication and is always announced, with the
        // event carrying only this message.
        GuildChatMessage chat = new GuildChatMessage(chatMsg);
        ListMessage.Add(chat);
        ListMessage = ListMessage.OrderBy(t => t.Date).ToList();
        List<IGuildMessage> list = new List<IGuildMessage>() { chat };
        GameEvent evt = new GameEvent();
        evt.addArgs(list);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.GuildChatMsgList, evt);
    }

    public void QueryGameDisplay(List<Guid> listGamerID)
    {
        List<Guid> list = new List<Guid>();
        // Collects only the IDs with no cached member record and remembers them in
        // cache_QueryGamerIDs. It then notifies listeners and requests those IDs joined by ";" for
        // the player's guild; for example, unknown IDs a and b give "a;b".
        for (int i = 0; i < listGamerID.Count; i++)
        {
            GuildGamerDisplay display = GetGamerDisplay(listGamerID.Get(i));
            if (display == null)
            {
                list.Add(listGamerID.Get(i));
            }
        }
        cache_QueryGamerIDs.AddRange(list);
        ClientNotifier.GetInstance().NotifyAll(GameLogType.GuildChatGamerRenew, null);
        string ids = string.Join(";", (list.Select(t => t.ToString())).ToArray());
        ClientHelper.SendRequest(GuildUI.Content, GameRequestType.GuildQueryGamerDisplay, LocalCache.Gamer.GuildData.GuildID, ids);
    }

    public void RenewGamerDisplay()
    {
        // Removes the IDs whose member record is now cached; i-- re-examines the slot that the
        // removal shifted into. IDs that are still missing stay for a later pass.
        for (int i = 0; i < cache_QueryGamerIDs.Count; i++)
        {
            Guid guid = cache_QueryGamerIDs.Get(i);
            GuildGamerDisplay display = GetGamerDisplay(guid);
            if (display != null)
            {
                cache_QueryGamerIDs.RemoveAt(i);
                i--;
            }
        }
        ClientNotifier.GetInstance().NotifyAll(GameLogType.GuildChatGamerRenew, null);
    }

    public List<IGuildMessage> GetMsgList(DateTime time)
    {
        // Returns unexpired messages dated strictly after time.
        List<IGuildMessage> list = ListMessage.Where(t => (!t.HasExpired && t.Date > time)).ToList();
        return list;
    }
    public void QueryGuildEventList()
    {
        Instance.IsQueryGuildEvent = true;
        if (Instance.ListMessage.Count == 0)
        {
            curTime = DateTime.MinValue;
        }
        else
        {
            // Takes the last element as the newest date, which relies on the Add methods keeping
            // ListMessage sorted by Date.
            curTime = Instance.ListMessage.LastOrDefault().Date;
        }

        ClientHelper.SendRequest(GuildUI.Content, GameRequestType.GuildQueryEventList, curTime);
    }
}

/// <summary>
/// Matches IGuildMessage instances on Date alone, with a hash taken from ToString;
/// AddGuildChatMsgList uses it.
/// </summary>
internal class DistinctGuildMsgComparer
    : IEqualityComparer<IGuildMessage>
{
    public bool Equals(IGuildMessage x, IGuildMessage y)
    {
        return x.Date == y.Date;
    }

    public int GetHashCode(IGuildMessage obj)
    {
        if (obj == null)
            return 0;
        return obj.ToString().GetHashCode();
    }
}
/// <summary>
/// Matches GuildGamerDisplay records by GamerID, hashing ToString in the same way.
/// </summary>
internal class DistinctGuildGamerComparer
    : IEqualityComparer<GuildGamerDisplay>
{
    public bool Equals(GuildGamerDisplay x, GuildGamerDisplay y)
    {
        return x.GamerID == y.GamerID;
    }

    public int GetHashCode(GuildGamerDisplay obj)
    {
        if (obj == null)
            return 0;
        return obj.ToString().GetHashCode();
    }
}
