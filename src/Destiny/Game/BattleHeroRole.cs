/*
 * Normal is 0, the default; Attack is 1 and Defence is 2.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleHeroRole
    {
        Normal,
        Attack,
        Defence
    }
}
