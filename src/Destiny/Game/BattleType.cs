/*
 * Battle kinds from Unknown (0), the default, to GuildPoint (16), all numbered implicitly.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleType
    {
        Unknown,
        Campaign,
        Arena,
        Copy,
        PVP,
        SecretLand,
        PPVE,
        Town,
        FriendPVP,
        NPCGuard,
        MiJingBattle,
        VoidTest,
        WorldQuestCopy,
        RankingMatch,
        Wanted,
        Sciamachy,
        GuildPoint
    }
}
