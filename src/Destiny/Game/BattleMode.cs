/*
 * None is 0 and NONE is 9; they are distinct values, not aliases. Camp is 15.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleMode
    {
        None,
        KillFinalBoss,
        KillCopyBoss,
        ProtectAlliance,
        Defence,
        FollowAttack,
        QTE,
        FixStone,
        PVP,
        NONE,
        STORY,
        Guild,
        Normal,
        ARENABATTLE,
        PVE1,
        Camp
    }
}
