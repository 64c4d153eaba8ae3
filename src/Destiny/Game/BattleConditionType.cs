/*
 * Battle conditions with implicit values from None (0) to FrozenNoLock (26). Each value is a
 * single condition: there is no Flags attribute and numbers are sequential, so Stun (1) |
 * Immobilize (2) gives 3, which is Sleep.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleConditionType
    {
        None,
        Stun,
        Immobilize,
        Sleep,
        Slow,
        UnableToUseAbility,
        Seal,
        Invincible,
        Undead,
        OneHpHurt,
        Change,
        Taunt,
        AntiMagic,
        CannotAttack,
        CounterSpell,
        StopHealth,
        CannotControl,
        CanCastSkillWhenControled,
        StopAddRange,
        DefendDebuff,       // 免疫减益
        LockAbility,        // 法术锁定（BUFF：不能修改技能效果；DEBUFF：不能使用技能）
        ImmunityBreakAbility,   // 抗法术锁定
        NoSelectByFriend,       // 不会被友军选中
        StopAnim,       //停住动画
        Frozen,       //冰冻
        Charm, //魅惑
        FrozenNoLock, //解冻不锁住技能
    }
}
