/*
 * LivingBomb starts at 1, so default(BattleItemType) is an unnamed 0; Mijing ends at 13.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum BattleItemType
    {
        LivingBomb = 1,
        Artillery,
        StunTowerClick,
        MapTeleporter,
        StoneFall,
        Callboard,
        SkillRange,
        SecretLand,
        IceWall,
        InterfaceItem,
        SkillDirection,
        Custom,
        Mijing
    }
}
