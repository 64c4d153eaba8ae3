/*
 * Permanence is 0 and the default; BuffCantDispel is last at 7.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleStatusType
    {
        Permanence,
        Buff,
        Debuff,
        Halo,
        LastDebuff,
        LastBuff,
        DebuffCantDispel,
        BuffCantDispel
    }
}
