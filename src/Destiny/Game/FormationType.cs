/*
 * Formation kinds numbered from Normal (0), the default, to RankingMatchTimeLimited (24). Only
 * Normal is explicit, so every later value counts on from it, e.g. PVP2v2 is 8.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum FormationType
    {
        Normal = 0,
        Campaign,
        ArenaChallenge,
        Copy,
        ArenaDefence,
        PVP,
        SecretLand,
        PPVE,
        PVP2v2,
        Show,
        FriendPVP,
        GuardPrepare,
        Team,
        SingleMiJing,
        VoidTest,
        RankingMatch,
        Wanted,
        VitrualBattle,
        WorldBossMiJing,
        GuildBossMiJing,
        RankingMatchScuffle,
        MultiplyMiJing,
        GuildPointBattle,
        GuildPointDefender,
        RankingMatchTimeLimited
    }
}
