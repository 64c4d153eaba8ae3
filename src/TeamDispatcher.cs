/*
 * Applies server team messages to the client's cached team, LocalCache.Team, and raises
 * MessageHelper.NotifyAll with GameEvent arguments for listeners. The create, invite and
 * member-change handlers replace the cached Team with the deserialized one. The remove and leave
 * handlers clear it, together with TeamChatCache's message list, but only when the incoming TeamID
 * matches the cached team. The hero and ready handlers patch in place a member found through
 * TeamHelper.GetMember. Messages for a different or absent team are dropped without notification,
 * and recommendation results bypass the cache and go straight to listeners.
 */
using UnityEngine;
using System.Collections.Generic;

using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 组队响应工具类
/// </summary>
public static class TeamDispatcher
{
    /// <summary>
    /// 创建队伍
    /// </summary>
    public static void TeamCreate(Message msg)
    {
        Team team = SerializationHelper.Deserialize<Team>(msg.Obj.Get<byte[]>(0));
        // The new team replaces whatever was cached, with no comparison against the old TeamID.
        LocalCache.Team = team;

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(team);
        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 移除队伍
    /// </summary>
    public static void TeamRemove(Message msg)
    {
        // The team ID arrives as a serialized Guid in an Obj byte-array slot, not as a string
        // field.
        System.Guid teamID = SerializationHelper.Deserialize<System.Guid>(msg.Obj.Get<byte[]>(0));

        // Removals for a team this client does not hold are ignored, and in that case neither the
        // cache nor listeners are touched.
        if (LocalCache.Team != null && LocalCache.Team.TeamID == teamID)
        {
            LocalCache.Team = null;
            // Team chat history is cleared with the team, so the next team starts with an empty
            // chat list.
            TeamChatCache.Instance.ListMessage.Clear();

            GameEvent eventArgs = new GameEvent();
            // Listeners receive the ID as a string here, whereas TeamMemberLeave passes the Guid
            // itself.
            eventArgs.addArgs(teamID.ToString());
            MessageHelper.NotifyAll(msg, eventArgs);
        }
    }

    /// <summary>
    /// 队伍邀请队员
    /// </summary>
    public static void TeamMemberInvite(Message msg)
    {
        Team team = SerializationHelper.Deserialize<Team>(msg.Obj.Get<byte[]>(0));
        System.Guid inviterID = SerializationHelper.Deserialize<System.Guid>(msg.Obj.Get<byte[]>(1));
        string inviter = msg.Str.Get<string>(0);

        // The team from the invite is cached as soon as it arrives, and listeners then get the
        // inviter's ID string followed by the inviter's name.
        LocalCache.Team = team;

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(inviterID.ToString());
        eventArgs.addArgs(inviter);
        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 队员发生变化
    /// </summary>
    public static void TeamMemberChange(Message msg)
    {
        Team team = SerializationHelper.Deserialize<Team>(msg.Obj.Get<byte[]>(0));

        // The old member count is taken before the cache is overwritten, and a missing team counts
        // as 0.
        int memberNum = LocalCache.Team == null ? 0 : LocalCache.Team.MemberList.Count;

        LocalCache.Team = team;

        // The gamer's own entry is looked up by GamerID in the new team. If it is absent or
        // HasJoin is false, the cache is still updated, but no sound plays and no notification is
        // sent.
        TeamMember gamerTeamMmeber = TeamHelper.GetMember(team, LocalCache.Gamer.GamerID);

        if (gamerTeamMmeber == null || !gamerTeamMmeber.HasJoin)
            return;

        int newMemberNum = LocalCache.Team.MemberList.Count;

        // The join sound plays only when the team grows: going from 2 to 3 members plays it, while
        // 3 to 2 or 3 to 3 does not. Moving from no team (0) into a team the gamer has joined also
        // counts as growth.
        if (newMemberNum > memberNum)
        {
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.TeamNewGamer);
        }

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(team);

        MessageHelper.NotifyAll(msg, eventArgs);
    }

    /// <summary>
    /// 队员离开队伍
    /// </summary>
    public static void TeamMemberLeave(Message msg)
    {
        System.Guid teamID = SerializationHelper.Deserialize<System.Guid>(msg.Obj.Get<byte[]>(0));
        bool isKicked = msg.Bool.Get<bool>(0);

        // This is the same guard as in TeamRemove: a leave message for a team other than the
        // cached one is ignored.
        if (LocalCache.Team != null && LocalCache.Team.TeamID == teamID)
        {
            LocalCache.Team = null;
            TeamChatCache.Instance.ListMessage.Clear();

            GameEvent eventArgs = new GameEvent();
            // The arguments are the raw Guid followed by the kicked flag, and listeners must read
            // them in that order and type.
            eventArgs.addArgs(teamID);
            eventArgs.addArgs(isKicked);

            MessageHelper.NotifyAll(msg, eventArgs);
        }
    }

    /// <summary>
    /// 队员更换英雄
    /// </summary>
    public static void TeamMemberHeroChange(Message msg)
    {
        System.Guid teamID = SerializationHelper.Deserialize<System.Guid>(msg.Obj.Get<byte[]>(0));
        System.Guid memberID = SerializationHelper.Deserialize<System.Guid>(msg.Obj.Get<byte[]>(1));
        List<int> heroIDList = SerializationHelper.Deserialize<List<int>>(msg.Obj.Get<byte[]>(2));
        int petID = msg.Int.Get<int>(0);

        if (LocalCache.Team != null && LocalCache.Team.TeamID == teamID)
        {
            Team team = LocalCache.Team;
            // Members are looked up by the string form of their Guid; an unknown member drops the
            // message without notification.
            TeamMember member = TeamHelper.GetMember(team, memberID.ToString());
            if (member != null)
            {
                // The payload's hero list is stored on the cached member, replacing its previous
                // list, and the pet ID is updated with it.
                member.HeroIDList = heroIDList;
                member.PetID = petID;

                GameEvent eventArgs = new GameEvent();
                eventArgs.addArgs(teamID.ToString());
                eventArgs.addArgs(memberID.ToString());

                MessageHelper.NotifyAll(msg, eventArgs);
            }
        }
    }

    /// <summary>
    /// 队员准备
    /// </summary>
    public static void TeamMemberReady(Message msg)
    {
        System.Guid teamID = SerializationHelper.Deserialize<System.Guid>(msg.Obj.Get<byte[]>(0));
        System.Guid memberID = SerializationHelper.Deserialize<System.Guid>(msg.Obj.Get<byte[]>(1));
        bool isReady = msg.Bool.Get<bool>(0);

        if (LocalCache.Team != null && LocalCache.Team.TeamID == teamID)
        {
            Team team = LocalCache.Team;
            TeamMember member = TeamHelper.GetMember(team, memberID.ToString());
            if (member != null)
            {
                member.IsReady = isReady;

                GameEvent eventArgs = new GameEvent();
                eventArgs.addArgs(teamID.ToString());
                // Here the member ID is passed as a Guid, while the team ID is passed as a string.
                eventArgs.addArgs(memberID);

                MessageHelper.NotifyAll(msg, eventArgs);
            }
        }
    }

    public static void TeamRecommendGamer(Message msg)
    {
        // Recommendation pages are not cached. The list, page index, total pages and minimum level
        // go to listeners in that order.
        List<GamerSimpleDisplay> gamerList = SerializationHelper.Deserialize<List<GamerSimpleDisplay>>(msg.Obj.Get<byte[]>(0));
        int pageIndex = msg.Int.Get<int>(0);
        int totalPage = msg.Int.Get<int>(1);
        int minLevel = msg.Int.Get<int>(2);

        GameEvent eventArgs = new GameEvent();
        eventArgs.addArgs(gamerList);
        eventArgs.addArgs(pageIndex);
        eventArgs.addArgs(totalPage);
        eventArgs.addArgs(minLevel);

        MessageHelper.NotifyAll(msg, eventArgs);
    }
}
