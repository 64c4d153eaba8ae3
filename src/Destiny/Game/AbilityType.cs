using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Normal is 0 and is the default ability type.
    /// </summary>
    public enum AbilityType
    {
        Normal,		// 普通技能
        Destiny,	// 命运技能 & 浩劫技能
        God,		// 神级技能
        Trait,		// 特性技能
        WeaponEnchant,// 武器技能
    }
}
