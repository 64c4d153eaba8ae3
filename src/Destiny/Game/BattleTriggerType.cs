/*
 * Trigger points for battle effects; IBattleEffectUser keys a dictionary by this enum, so each
 * value here must stay distinct.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleTriggerType
    {
        None,
        TimeElapseTwo,
        /// <summary>
        /// TimeElapseOne jumps to 5, so TimeElapseHalf to TimeElapseTen take 6 to 9, leaving 2 to 4
        /// for the explicit members below.
        /// </summary>
        TimeElapseOne = 5,
        TimeElapseHalf,
        TimeElapseQuarter,
        TimeElapseFive,
        TimeElapseTen,

        /// <summary>
        /// These fill 2 to 4 exactly; a new member must avoid every number in use, since equal
        /// values would share one dictionary key.
        /// </summary>
        BattleStart = 2,
        UnitMove = 3,
        UnitPassiveMove = 4,
        /// <summary>
        /// Members are not in numeric order, e.g. 12 and 13 here but 15 and 14 below; 10, 11, 38
        /// and 39 are unused.
        /// </summary>
        UnitAttackBefore = 12,
        UnitAttackAfter = 13,

        UnitAbilityBefore = 17,
        UnitAbilityAfter = 18,
        UnitSpecialAbilityBefore = 19,
        UnitSpecialAbilityAfter = 20,
        UnitCalcDamageBefore = 15,
        UnitKillAfter = 22,

        UnitHealBefore = 14,
        VictimTakingHeal = 23,
        VictimTakingDamageBefore = 44,
        VictimTakingNormalDamageBefore = 49,
        VictimTakingDamageAfter = 21,
        VictimTakingPhysicalDamage = 25,
        VictimTakingSpellDamage = 26,
        VictimHasDodged = 27,
        VictimTakingCritical = 35,
        UnitAttack = 16,            // 攻击
        UnitAttackBeforeCritical = 51,
        UnitAttackAfterCritical = 40,
        UnitAttackAfterCriticalOne = 47,
        UnitAttackAfterCriticalTwo = 48,
        UnitAttackBeDogded = 28,
        UnitCastStun = 37,
        VictimTakingStun = 29,
        VictimTakingSilence = 30,
        VictimTakingCastingBreak = 31,
        VictimDeadBefore = 32,
        VictimDeadAfter = 24,
        VictimReviveAfter = 33,
        VictimBeSummond = 34,
        VictimBeHpChanged = 36,
        UnitHealAfterCritical = 43,
        UnitSkillAnimationTrigger = 41,
        AfterEffectFinish = 42,
        UnitRageFull = 45,
        VictimTakingNoMeleeDamage = 46,

        VictimTakingFireDamage = 50,
        StatusAcquired = 100,       //状态获得
        StatusFinished = 101,       //状态持续回合数归0时触发
        StatusExpired = 102,        //状态生命周期结束时触发（主动或被动移除都触发）
        StatusDispelled = 103,      //状态被主动移除时触发
        StatusRemoved = 104,        //状态被光环移除时触发

        DestinyUse = 300,           //命运使用时触发
        TempDestinyActive = 301,    //获得临时命运时触发

        BulletHit = 200,            //子弹碰撞时触发
        AfterCounterSpell = 201,    //反法术后触发
        BulletDestroy = 202,        //子弹销毁时触发
        /// <summary>
        /// Global is 999, between the 300 group and the 1000 block.
        /// </summary>
        Global = 999,
        /// <summary>
        /// Triggers of heals, stones and dropped abilities.
        /// </summary>
        TriggerHealDamage = 1000,
        TriggerHealSuccessfully = 1001,
        TriggerHealHP = 1002,
        STONE_WORK = 1003,
        /// <summary>
        /// Chinese identifiers are valid C# names; this one holds 1004.
        /// </summary>
        自身技能掉落激活 = 1004,
    }
}
