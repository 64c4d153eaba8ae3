/*
 * Answers leader and membership questions about a Team by comparing gamer IDs, either directly as
 * Guid or through their string form.
 */
using System;
using Destiny.Framework;
using Destiny.Game;

public static class TeamHelper
{
    public static bool IsLeader(this Team team, Guid gamerID)
    {
        return team.LeaderID == gamerID;
    }
    public static bool IsLeader(this Team team, string gamerID)
    {
        // The caller's string must match the Guid's default ToString format exactly.
        return team.LeaderID.ToString() == gamerID;
    }

    public static TeamMember GetMember(this Team team, string gamerID)
    {
        return team.MemberList.Find(m => m.GamerID.ToString() == gamerID);
    }

    public static bool HasMember(this Team team, string gamerID)
    {
        return team.MemberList.Has(m => m.GamerID.ToString() == gamerID);
    }
}
