using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Applies the guild replies and pushes to GuildCache and the gamer's guild data, then notifies
/// the guild windows. Displays travel as serialized Obj entries, ids as strings.
/// </summary>
public static class GuildDispatcher
{
    // Obj 0: the gamer's new guild data; Obj 1: the guild's details.
    public static void GuildCreate(Message msg)
    {
        LocalCache.Gamer.GuildData = msg.Obj.Get<byte[]>(0).Deserialize<GamerGuildData>();
        GuildCache.Instance.AddGuildDetail(msg.Obj.Get<byte[]>(1).Deserialize<GuildDetailDisplay>());
        MessageHelper.NotifyAll(msg);
    }

    // Str 0: the guild applied to.
    public static void GuildJoinRequest(Message msg)
    {
        GuildCache.Instance.SendApplyGuildList.Add(msg.Str.Get<string>(0));
        MessageHelper.NotifyAll(msg);
    }

    // Str 0: the gamer who left; the local gamer leaving wipes the guild state.
    public static void GuildGamerQuit(Message msg)
    {
        GuildCache.Instance.MemberLeave(msg.Str.Get<string>(0));
        MessageHelper.NotifyAll(msg);
    }

    // Obj 0: a page of the guild list.
    public static void GuildListQuery(Message msg)
    {
        List<GuildDisplay> list = msg.Obj.Get<byte[]>(0).Deserialize<List<GuildDisplay>>();
        GuildCache.Instance.AddGuildList(list);
        GameEvent evt = new GameEvent();
        evt.addArgs(list);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Obj 0: one guild's details.
    public static void GuildQuery(Message msg)
    {
        GuildDetailDisplay display = msg.Obj.Get<byte[]>(0).Deserialize<GuildDetailDisplay>();
        GuildCache.Instance.AddGuildDetail(display);
        GameEvent evt = new GameEvent();
        evt.addArgs(display);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Obj 0: the gamer's guild data, after joining, leaving or a daily renewal.
    public static void GamerGuildDataUpdate(Message msg)
    {
        LocalCache.Gamer.GuildData = msg.Obj.Get<byte[]>(0).Deserialize<GamerGuildData>();
        if (!LocalCache.Gamer.GuildData.HasGuild)
        {
            GuildCache.Instance.Clear();
        }
        MessageHelper.NotifyAll(msg);
    }

    // Str 0: the approved gamer; Obj 0: the new member.
    public static void GuildApprovalJoin(Message msg)
    {
        string gamerID = msg.Str.Get<string>(0);
        GuildCache.Instance.ListGuildApply.RemoveAll(t => t.GamerID.ToString() == gamerID);
        GuildCache.Instance.AddGuildGamerDisplay(msg.Obj.Get<byte[]>(0).Deserialize<GuildGamerDisplay>());
        GuildCache.Instance.RenewGuildMemberNum(1);
        MessageHelper.NotifyAll(msg);
    }

    // Obj 0: the players asking to join.
    public static void GuildApplyListQuery(Message msg)
    {
        GuildCache.Instance.ListGuildApply = msg.Obj.Get<byte[]>(0).Deserialize<List<ApplyGamer>>();
        GuildCache.Instance.HasNewApply = GuildCache.Instance.ListGuildApply.Count > 0;
        MessageHelper.NotifyAll(msg);
    }

    // Str 0: the refused gamer, or Guid.Empty for all.
    public static void GuildApplyRemove(Message msg)
    {
        string gamerID = msg.Str.Get<string>(0);
        GuildCache.Instance.ListGuildApply.RemoveAll(t => gamerID == Guid.Empty.ToString() || t.GamerID.ToString() == gamerID);
        GuildCache.Instance.HasNewApply = GuildCache.Instance.ListGuildApply.Count > 0;
        MessageHelper.NotifyAll(msg);
    }

    // Obj 0: the guild's details after a change of its base data.
    public static void GuildDataChange(Message msg)
    {
        GuildQuery(msg);
    }

    public static void GuildDissolve(Message msg)
    {
        GuildCache.Instance.Clear();
        MessageHelper.NotifyAll(msg);
    }

    // Str 0: the kicked gamer.
    public static void GuildKick(Message msg)
    {
        string gamerID = msg.Str.Get<string>(0);
        GuildCache.Instance.MemberLeave(gamerID);
        GuildCache.Instance.RenewGuildMemberNum(-1);
        GameEvent evt = new GameEvent();
        evt.addArgs(gamerID);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Str 0: the gamer; Int 0: the new title.
    public static void GuildTitleChange(Message msg)
    {
        GuildCache.Instance.RenewGamerTitle(msg.Str.Get<string>(0), (Title)msg.Int.Get<int>(0), LocalCache.Gamer.GuildData.GuildID);
        MessageHelper.NotifyAll(msg);
    }

    // Int 0: the new badge.
    public static void GuildIconChange(Message msg)
    {
        if (GuildCache.Instance.MyGuildDetail != null)
        {
            GuildCache.Instance.MyGuildDetail.Icon = msg.Int.Get<int>(0).ToString();
        }
        MessageHelper.NotifyAll(msg);
    }

    // Str 0: the old leader; Str 1: the new one.
    public static void GuildLeaderTransfer(Message msg)
    {
        GuildCache.Instance.RenewGamerTitle(msg.Str.Get<string>(0), Title.Normal, LocalCache.Gamer.GuildData.GuildID);
        GuildCache.Instance.RenewGamerTitle(msg.Str.Get<string>(1), Title.Leader, LocalCache.Gamer.GuildData.GuildID);
        MessageHelper.NotifyAll(msg);
    }

    // Str 0: the guild that refused the local gamer.
    public static void GuildRefuseMyApply(Message msg)
    {
        GuildCache.Instance.SendApplyGuildList.Remove(msg.Str.Get<string>(0));
        MessageHelper.NotifyAll(msg);
    }

    // Bool 0: whether the local gamer gave; Obj 0: the wish with its donations.
    public static void GuildGive(Message msg)
    {
        GuildTreasuremapDonateMessage want = msg.Obj.Get<byte[]>(0).Deserialize<GuildTreasuremapDonateMessage>();
        GuildCache.Instance.RenewWant(want.UniqueID, want);
        GameEvent evt = new GameEvent();
        evt.addArgs(msg.Bool.Get<bool>(0));
        evt.addArgs(want);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Str 0: the guild; Obj 0: a page of its members; Int 0: the page's last index.
    public static void GuildGamerList(Message msg)
    {
        Guid guildID = new Guid(msg.Str.Get<string>(0));
        List<GuildGamerDisplay> list = msg.Obj.Get<byte[]>(0).Deserialize<List<GuildGamerDisplay>>();
        int lastIndex = msg.Int.Get<int>(0);
        GuildCache.Instance.RenewGamerDisplay(guildID, list, lastIndex);
        GameEvent evt = new GameEvent();
        evt.addArgs(guildID);
        evt.addArgs(list);
        evt.addArgs(lastIndex);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Obj 0: the queried members.
    public static void GuildGamerDisplayQuery(Message msg)
    {
        List<GuildGamerDisplay> list = msg.Obj.Get<byte[]>(0).Deserialize<List<GuildGamerDisplay>>();
        list.ForEach(GuildCache.Instance.AddGuildGamerDisplay);
        GuildCache.Instance.RenewGamerDisplay();
        // The event carries the ids of the gamers whose displays came.
        GameEvent evt = new GameEvent();
        evt.addArgs(list.ConvertAll(t => t.GamerID));
        MessageHelper.NotifyAll(msg, evt);
    }

    // Obj 0, 1, 2: the guild's events, wishes and shared replays since the asked time.
    public static void GuildEventQuery(Message msg)
    {
        GuildCache.Instance.AddGuildEvent(
            msg.Obj.Get<byte[]>(0).Deserialize<List<GuildOperateMessage>>(),
            msg.Obj.Get<byte[]>(1).Deserialize<List<GuildTreasuremapDonateMessage>>(),
            msg.Obj.Get<byte[]>(2).Deserialize<List<GuildReplayMessage>>());
        MessageHelper.NotifyAll(msg);
    }

    // Str 0: the donor; Int 0, 1: the donor's total and daily donation; Obj 0: the gamer's guild data when the donor is the local gamer.
    public static void GuildGamerDonate(Message msg)
    {
        string gamerID = msg.Str.Get<string>(0);
        GuildCache.Instance.RenewGuildGamerDontate(LocalCache.Gamer.GuildData.GuildID, new Guid(gamerID), msg.Int.Get<int>(0), msg.Int.Get<int>(1));
        if (gamerID == LocalCache.Gamer.GamerID)
        {
            LocalCache.Gamer.GuildData = msg.Obj.Get<byte[]>(0).Deserialize<GamerGuildData>();
        }
        MessageHelper.NotifyAll(msg);
    }

    // Int 0: the guild's level; Int 1: its experience.
    public static void Guild_GainExp(Message msg)
    {
        if (GuildCache.Instance.MyGuildDetail != null)
        {
            GuildCache.Instance.MyGuildDetail.Level = msg.Int.Get<int>(0);
            GuildCache.Instance.MyGuildDetail.Exp = msg.Int.Get<int>(1);
        }
        MessageHelper.NotifyAll(msg);
    }

    // Obj 0: the local gamer's new wish; Obj 1: the gamer's guild data.
    public static void GuildWant(Message msg)
    {
        GuildTreasuremapDonateMessage want = msg.Obj.Get<byte[]>(0).Deserialize<GuildTreasuremapDonateMessage>();
        LocalCache.Gamer.GuildData = msg.Obj.Get<byte[]>(1).Deserialize<GamerGuildData>();
        GuildCache.Instance.RenewWant(want.UniqueID, want);
        GameEvent evt = new GameEvent();
        evt.addArgs(want);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Str 0: the member who left.
    public static void Guild_MemberLeave(Message msg)
    {
        string gamerID = msg.Str.Get<string>(0);
        GuildCache.Instance.MemberLeave(gamerID);
        GuildCache.Instance.RenewGuildMemberNum(-1);
        GameEvent evt = new GameEvent();
        evt.addArgs(gamerID);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Obj 0: the member with the new title.
    public static void Guild_MemberTitleChange(Message msg)
    {
        GuildGamerDisplay display = msg.Obj.Get<byte[]>(0).Deserialize<GuildGamerDisplay>();
        GuildCache.Instance.AddGuildGamerDisplay(display);
        GameEvent evt = new GameEvent();
        evt.addArgs(display);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Obj 0: another member's wish.
    public static void Guild_Want(Message msg)
    {
        GuildTreasuremapDonateMessage want = msg.Obj.Get<byte[]>(0).Deserialize<GuildTreasuremapDonateMessage>();
        GuildCache.Instance.RenewWant(want.UniqueID, want);
        GameEvent evt = new GameEvent();
        evt.addArgs(want);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Obj 0: the new member.
    public static void Guild_MemberAdd(Message msg)
    {
        GuildGamerDisplay display = msg.Obj.Get<byte[]>(0).Deserialize<GuildGamerDisplay>();
        GuildCache.Instance.AddGuildGamerDisplay(display);
        GuildCache.Instance.RenewGuildMemberNum(1);
        GameEvent evt = new GameEvent();
        evt.addArgs(display);
        MessageHelper.NotifyAll(msg, evt);
    }

    // Obj 0: the guild's bosses.
    public static void Guild_BossRenew(Message msg)
    {
        if (GuildCache.Instance.MyGuildDetail != null)
        {
            GuildCache.Instance.MyGuildDetail.BossList = msg.Obj.Get<byte[]>(0).Deserialize<List<GuildBoss>>();
        }
        MessageHelper.NotifyAll(msg);
    }

    // Bool 0: whether the guild changes its guild point by itself.
    public static void GuildPointAutoRenew(Message msg)
    {
        if (GuildCache.Instance.MyGuildDetail != null)
        {
            GuildCache.Instance.MyGuildDetail.GuildPointAutoChange = msg.Bool.Get<bool>(0);
        }
        GameEvent evt = new GameEvent();
        evt.addArgs(msg.Bool.Get<bool>(0));
        MessageHelper.NotifyAll(msg, evt);
    }

    // Obj 0: a new guild event.
    public static void GuildMessageRefresh(Message msg)
    {
        GuildCache.Instance.AddGuildEvent(
            new List<GuildOperateMessage> { msg.Obj.Get<byte[]>(0).Deserialize<GuildOperateMessage>() },
            new List<GuildTreasuremapDonateMessage>(), new List<GuildReplayMessage>());
        MessageHelper.NotifyAll(msg);
    }

    // Obj 0: a replay a member shared.
    public static void GuildReplayShare(Message msg)
    {
        GuildCache.Instance.AddGuildEvent(new List<GuildOperateMessage>(), new List<GuildTreasuremapDonateMessage>(),
            new List<GuildReplayMessage> { msg.Obj.Get<byte[]>(0).Deserialize<GuildReplayMessage>() });
        MessageHelper.NotifyAll(msg);
    }
}
