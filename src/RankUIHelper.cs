/*
 * Converts the cached ladders in LocalCache.Gamer.LadderData into UI view models for the rank
 * screens. It also provides list extensions that pick out the local player's row or the friends'
 * rows. Each converter projects the server entries into a new list, copying rank, previous rank,
 * the ladder's own score field and the display fields, and turning the key into a string ID.
 * GetFriendLadderList reduces a converted list to entries whose names match a friend, always adds
 * the local player's row or a rank-999 placeholder, and sorts by rank. The GetSelfLadder overloads
 * find the local row by gamer ID, by guild ID, or by the IsMine flag.
 */
using System.Linq;

using Destiny.Framework;
using System;
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

public static class RankUIHelper
{
    //转换各类排行榜数据
    public static List<Ladder_UI> GetLadderList(LadderType type)	//type为等级榜或战力榜
    {
        // Any type other than Level or Fighting matches no case and returns this empty list.
        List<Ladder_UI> ladderList = new List<Ladder_UI>();
        switch (type)
        {
            case LadderType.Level:
                // Level entries take Fighting from the display data.
                ladderList = LocalCache.Gamer.LadderData.LevelLadderList.Select(t => new Ladder_UI()
                {
                    Type = type,
                    Rank = t.Rank,
                    PreviousRank = t.PreviousRank,
                    GamerName = t.Display.GamerName,
                    GuildName = t.Display.GuildName,
                    Level = t.Display.Level,
                    VIPLevel = t.Display.VIPLevel,
                    DisplayValueList = t.Display.DisplayValueList,
                    HeadIndex = t.Display.HeadIndex,
                    Fighting = t.Display.Fighting,
                    GamerID = t.Key.ToString(),
                    AvatarAura = t.Display.AvatarAura,

                }).ToList();
                break;

            case LadderType.Fighting:
                // Fighting entries take the power value from CompareValue, cast to int, instead of
                // from the display data.
                ladderList = LocalCache.Gamer.LadderData.FightingLadderList.Select(t => new Ladder_UI()
                {
                    Type = type,
                    Rank = t.Rank,
                    PreviousRank = t.PreviousRank,
                    Fighting = (int)t.CompareValue,
                    GamerName = t.Display.GamerName,
                    GuildName = t.Display.GuildName,
                    Level = t.Display.Level,
                    VIPLevel = t.Display.VIPLevel,
                    DisplayValueList = t.Display.DisplayValueList,
                    HeadIndex = t.Display.HeadIndex,
                    GamerID = t.Key.ToString(),
                    AvatarAura = t.Display.AvatarAura,
                }).ToList();
                break;
        }

        return ladderList;
    }

    //公会榜的数据
    public static List<GuildLadder_UI> GetGuildLadderList()
    {
        // GuildID is the key's string form, and GetSelfLadder compares it with the player's guild
        // ID string.
        List<GuildLadder_UI> ladderList = LocalCache.Gamer.LadderData.ListGuildLadders.Select(t => new GuildLadder_UI()
        {
            Type = LadderType.Guild,
            Rank = t.Rank,
            PreviousRank = t.PreviousRank,
            Fighting = t.Display.Fighting,
            GuildName = t.Display.GuildName,
            Level = t.Display.Level,
            Icon = t.Display.Icon,
            GuildID = t.Key.ToString(),
            MaxMemberNumber = t.Display.MaxMemberNumber,
            MemberNumber = t.Display.MemberNumber,

        }).ToList();

        return ladderList;
    }

    public static List<VoidTestLadder_UI> GetVoidLadderList()
    {
        // MaxFloor is copied from the entry's Floor, and TotalStar from the entry's own star
        // total.
        List<VoidTestLadder_UI> ladderList = LocalCache.Gamer.LadderData.ListVoidLadders.Select(t => new VoidTestLadder_UI()
        {
            Type = LadderType.VoidTest,
            Rank = t.Rank,
            PreviousRank = t.PreviousRank,
            MaxFloor = t.Floor,
            GamerName = t.Display.GamerName,
            GuildName = t.Display.GuildName,
            Level = t.Display.Level,
            VIPLevel = t.Display.VIPLevel,
            DisplayValueList = t.Display.DisplayValueList,
            HeadIndex = t.Display.HeadIndex,
            GamerID = t.Key.ToString(),
            AvatarAura = t.Display.AvatarAura,
            TotalStar = t.TotalStar,
        }).ToList();

        return ladderList;
    }

    public static List<StoneLadder_UI> GetStoneLadderList()
    {
        // StoneNumber is copied from the entry's Number field.
        List<StoneLadder_UI> ladderList = LocalCache.Gamer.LadderData.ListStoneLadders.Select(t => new StoneLadder_UI()
        {
            Type = LadderType.VoidTest,
            Rank = t.Rank,
            PreviousRank = t.PreviousRank,
            StoneNumber = t.Number,
            GamerName = t.Display.GamerName,
            GuildName = t.Display.GuildName,
            Level = t.Display.Level,
            VIPLevel = t.Display.VIPLevel,
            DisplayValueList = t.Display.DisplayValueList,
            HeadIndex = t.Display.HeadIndex,
            GamerID = t.Key.ToString(),
            AvatarAura = t.Display.AvatarAura,
        }).ToList();

        return ladderList;
    }

    public static List<RankingMatchLadder_UI> GetRankingMatchLadderList()
    {
        // Score is copied straight from the entry.
        List<RankingMatchLadder_UI> ladderList = LocalCache.Gamer.LadderData.ListRankingMatchLadders.Select(t => new RankingMatchLadder_UI()
        {
            Type = LadderType.VoidTest,
            Rank = t.Rank,
            PreviousRank = t.PreviousRank,
            Score = t.Score,
            GamerName = t.Display.GamerName,
            GuildName = t.Display.GuildName,
            Level = t.Display.Level,
            VIPLevel = t.Display.VIPLevel,
            DisplayValueList = t.Display.DisplayValueList,
            HeadIndex = t.Display.HeadIndex,
            GamerID = t.Key.ToString(),
            AvatarAura = t.Display.AvatarAura,
        }).ToList();

        return ladderList;
    }

    /// <summary>
    /// Friends are matched by GamerName, not ID; each friend takes the first entry with that name,
    /// and friends absent from the ladder are skipped.
    /// </summary>
    public static List<Ladder_UI> GetFriendLadderList(this List<Ladder_UI> ladderList)
    {
        List<Ladder_UI> listFriendLadder = new List<Ladder_UI>();
        List<SocialGamer> listFriends = LocalCache.Gamer.SocialData.FriendList.ToList();
        for (int i = 0; i < listFriends.Count; i++)
        {
            SocialGamer friend = listFriends.Get(i);
            Ladder_UI ladder = ladderList.Find(t => t.GamerName == friend.GamerName);
            {
                if (ladder == null)
                    continue;
            }
            listFriendLadder.Add(ladder);
            
        }
        // The local player is also found by name; when absent, a placeholder is built with rank
        // 999, VIP level 0 and an empty guild name.
        Ladder_UI ladder1 = ladderList.Find(t => t.GamerName == LocalCache.Gamer.GamerName);
        {
            if (ladder1 == null)
            {
                ladder1 = new Ladder_UI() {
                    Rank = 999,
                    PreviousRank = 999,
                    Fighting = LocalCache.Gamer.Fighting,
                    GamerName = LocalCache.Gamer.GamerName,
                    GuildName = string.Empty,
                    Level = LocalCache.Gamer.Level,
                    VIPLevel = 0,
                    HeadIndex = LocalCache.Gamer.Avatar,
                    GamerID = LocalCache.Gamer.GamerID,
                    AvatarAura = LocalCache.Gamer.AvatarAura,
                };
            }
        }
        // Added unconditionally, so the local player always appears in the result.
        listFriendLadder.Add(ladder1);
        // Example: friends ranked 12 and 5 plus the 999 placeholder come out as 5, 12, 999;
        // OrderBy is stable, so equal ranks keep friend-list order.
        listFriendLadder = listFriendLadder.OrderBy(t => t.Rank).ToList();

        return listFriendLadder;
    }

    public static List<StoneLadder_UI> GetFriendLadderList(this List<StoneLadder_UI> ladderList)
    {
        List<StoneLadder_UI> listFriendLadder = new List<StoneLadder_UI>();
        List<SocialGamer> listFriends = LocalCache.Gamer.SocialData.FriendList.ToList();
        for (int i = 0; i < listFriends.Count; i++)
        {
            SocialGamer friend = listFriends.Get(i);
            StoneLadder_UI ladder = ladderList.Find(t => t.GamerName == friend.GamerName);
            {
                if (ladder == null)
                    continue;
            }
            listFriendLadder.Add(ladder);

        }
        // Same name-based matching and rank-999 placeholder as the Ladder_UI overload.
        StoneLadder_UI ladder1 = ladderList.Find(t => t.GamerName == LocalCache.Gamer.GamerName);
        {
            if (ladder1 == null)
            {
                ladder1 = new StoneLadder_UI()
                {
                    Rank = 999,
                    PreviousRank = 999,
                    StoneNumber = LocalCache.Gamer.PetData != null ? LocalCache.Gamer.PetData.StoneList.Count : 0,
                    GamerName = LocalCache.Gamer.GamerName,
                    GuildName = string.Empty,
                    Level = LocalCache.Gamer.Level,
                    VIPLevel = 0,
                    HeadIndex = LocalCache.Gamer.Avatar,
                    GamerID = LocalCache.Gamer.GamerID,
                    AvatarAura = LocalCache.Gamer.AvatarAura,
                };
            }
        }
        listFriendLadder.Add(ladder1);
        listFriendLadder = listFriendLadder.OrderBy(t => t.Rank).ToList();

        return listFriendLadder;
    }

    public static Ladder_UI GetSelfLadder(this List<Ladder_UI> ladderList)
    {
        // List.Find returns the first match, or null when the local player has no entry.
        return ladderList.Find(t => t.GamerID == LocalCache.Gamer.GamerID);
    }

    public static GuildLadder_UI GetSelfLadder(this List<GuildLadder_UI> ladderList)
    {
        // Compares string forms, so the ladder key's ToString must match the guild ID's ToString
        // for a match.
        return ladderList.Find(t => t.GuildID == LocalCache.Gamer.GuildData.GuildID.ToString());
    }

    public static VoidTestLadder_UI GetSelfLadder(this List<VoidTestLadder_UI> ladderList)
    {
        // Relies on the entry's IsMine flag instead of an ID comparison, and returns null when no
        // entry has it set.
        return ladderList.Find(t => t.IsMine);
    }

    public static StoneLadder_UI GetSelfLadder(this List<StoneLadder_UI> ladderList)
    {
        return ladderList.Find(t => t.IsMine);
    }

    public static RankingMatchLadder_UI GetSelfLadder(this List<RankingMatchLadder_UI> ladderList)
    {
        return ladderList.Find(t => t.IsMine);
    }
}
