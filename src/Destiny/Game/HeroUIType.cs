/*
 * Normal is 0, the default; HaveList is last at 5.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum HeroUIType
    {
        Normal,
        ItemUse,
        UnGetList,
        GainHero,
        Wiki,
        HaveList,
    }
}
