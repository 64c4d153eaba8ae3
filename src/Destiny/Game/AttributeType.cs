using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// Values are explicit, so members can be reordered without changing their numbers. Keep each
    /// number unique.
    /// </summary>
    public enum AttributeType
    {
        /// <summary>
        /// 0 marks a missing attribute. Value 7 is unused.
        /// </summary>
        Unknown = 0,  // 未知属性

        // 主要属性
        HitPoint = 1,           // 血量
        /// <summary>
        /// HitPoint (1) and MaxHitPoint (2) are separate entries.
        /// </summary>
        MaxHitPoint = 2,        // 血量上限
        Rage = 3,               // 怒气
        MaxRage = 4,            // 怒气上限
        MaxWarnDistance = 5,    // 警戒距离
        MinWarnDistance = 6,    // 追击距离
        AttackRange = 8,        // 攻击距离
        AttackSpeed = 9,        // 攻击速度
        MoveSpeed = 10,         // 移动速度

        // 基础属性
        PhysicalAttack = 14,    // 近战攻击
        SpellAttack = 11,       // 远程攻击
        PhysicalDefense = 12,   // 近战防御
        SpellDefense = 13,      // 魔法防御
        /// <summary>
        /// 30 and 31 jump away from the basic range 11 to 14.
        /// </summary>
        PhysicalPenetration = 30,// 物理穿透
        IgnoreDefendPercent = 31, //无视防御百分比

        // 核心属性
        HitRating = 50,             // 精准度
        /// <summary>
        /// HitChance is 51, next to HitRating (50). The rating and chance pairs are numbered in
        /// sequence.
        /// </summary>
        HitChance = 51,             // 命中率
        DodgeRating = 52,           // 回避率
        DodgeChance = 53,           // 闪躲率
        CriticalRating = 54,        // 暴击
        CriticalChance = 55,        // 暴击几率
        CriticalDamage_Percent = 56,// 暴击伤害
        /// <summary>
        /// 57 and 58 are unused.
        /// </summary>
        IncreaseHealing = 59,       // 增加治疗
        HPRestore = 60,             // 生命恢复
        RageRestor = 61,            // 怒气恢复
        HealingIncreaseTaken = 62,  // 受到治疗增加百分比
        /// <summary>
        /// Spelling kept as is; value 63.
        /// </summary>
        SpellRsistance = 63,
        PhysicalResistance = 64,
        ReduceTakenCriticalDamage = 65,  // 免暴
        ReduceTakenCriticalChance = 66,  // 暴击抵抗
        AbsorbDamage = 67,               // 护盾
        Storage = 68,                    // 临时储备
        RageRecoverBefore = 69,          // 回合开始时恢复怒气
        RageRecoverAfter = 70,           // 回合结束时恢复怒气
        RageStart = 71,                  // 开战时恢复怒气

        /// <summary>
        /// The vampire attributes take 100 and 101.
        /// </summary>
        VampireRating = 100,     // 吸血
        VampireRatio = 101,      // 吸血比例

        /// <summary>
        /// 200 is on its own in its range.
        /// </summary>
        ReduceRageCost = 200,   // 减免耗魔

        // 六维属性
        Strength = 300,       //力量
        /// <summary>
        /// Strength through Intelligence are 300 to 302.
        /// </summary>
        Agility = 301,        //敏捷
        Intelligence = 302,   //智力

        // 伤害增加
        IncreaseDamage_Monster = 400,   // 打怪增伤
        /// <summary>
        /// 400 is damage against monsters, 401 is damage against heroes.
        /// </summary>
        IncreaseDamage_Hero = 401,      // PVP 增伤

        // 伤害类型增加
        IncreasePhysicalDamage = 500,               // 物理增伤
        /// <summary>
        /// The element order in 501 to 509 is the same as DamageType from Fire to Mystique.
        /// </summary>
        IncreaseSpellDamage_Fire = 501,             // 火焰魔法增伤
        IncreaseSpellDamage_Ice = 502,              // 冰寒魔法增伤
        IncreaseSpellDamage_Lightning = 503,        // 闪电魔法增伤
        IncreaseSpellDamage_Storm = 504,            // 风暴魔法增伤
        IncreaseSpellDamage_Earth = 505,            // 大地魔法增伤
        IncreaseSpellDamage_Light = 506,            // 光明魔法增伤
        IncreaseSpellDamage_Darkness = 507,         // 黑暗魔法增伤
        IncreaseSpellDamage_Toxic = 508,            // 毒魔法增伤
        IncreaseSpellDamage_Mystique = 509,         // 神秘魔法增伤

        /// <summary>
        /// Reductions take 600 to 608. Here Fire is 600, not 601, so this range is offset by one
        /// from 501 to 509.
        /// </summary>
        ReduceSpellDamage_Fire = 600,               // 火焰魔法减伤
        ReduceSpellDamage_Ice = 601,                // 冰寒魔法减伤
        ReduceSpellDamage_Lightning = 602,          // 闪电魔法减伤
        ReduceSpellDamage_Storm = 603,              // 风暴魔法减伤
        ReduceSpellDamage_Earth = 604,              // 大地魔法减伤
        ReduceSpellDamage_Light = 605,              // 光明魔法减伤
        ReduceSpellDamage_Darkness = 606,           // 黑暗魔法减伤
        ReduceSpellDamage_Toxic = 607,              // 毒魔法减伤
        ReduceSpellDamage_Mystique = 608,           // 神秘魔法减伤

        /// <summary>
        /// The percent increases are 801 to 809, in the same element order as 501 to 509, shifted
        /// by 300. For example, Fire is 501 flat and 801 percent.
        /// </summary>
        IncreaseSpellDamagePercent_Fire = 801,       // 火焰魔法增伤
        IncreaseSpellDamagePercent_Ice = 802,        // 冰寒魔法增伤
        IncreaseSpellDamagePercent_Lightning = 803,  // 闪电魔法增伤
        IncreaseSpellDamagePercent_Storm = 804,      // 风暴魔法增伤
        IncreaseSpellDamagePercent_Earth = 805,      // 大地魔法增伤
        IncreaseSpellDamagePercent_Light = 806,      // 光明魔法增伤
        IncreaseSpellDamagePercent_Darkness = 807,   // 黑暗魔法增伤
        IncreaseSpellDamagePercent_Toxic = 808,      // 毒魔法增伤
        IncreaseSpellDamagePercent_Mystique = 809,   // 神秘魔法增伤

        /// <summary>
        /// 700 to 706 are general percent modifiers, listed after the 800 range but numbered below
        /// it.
        /// </summary>
        IncreaseDamage_Percent = 700,                       // 全属性伤害增伤
        ReducePhysicalDamage_Percent = 701,                 // 物理伤害减伤
        ReduceSpellDamage_Percent = 702,                    // 魔法伤害减伤
        ReduceHeal_Percent = 703,                           // 治疗减伤(全局)
        ReduceRangeDamage_Percent = 704,                    // 远程伤害减伤
        ReduceDebuffDuration_Percent = 705,                 // debuff时长减伤
        IncreaseRangeDamage_Percent = 706,                  // 远程伤害增伤
        /// <summary>
        /// Names the battle code uses for values above, and the attributes it adds.
        /// </summary>
        None = 0,
        PhysicalDefend = 12,
        SpellDefend = 13,
        NoDefend_PhysicalDamage_Reduce = 707,
        NoDefend_MagicDamage_Reduce = 708,
        MobDamageIncreaseValue = 402,
        QTEDamageIncreaseValue = 403,

        // 虚空试练属性
        VoidTest_Revive = 9000,         // 复活次数
        /// <summary>
        /// The void test attributes are 9000 and up, kept apart from the combat attributes.
        /// </summary>
        VoidTest_RestoreHP = 9001,      // 战前回血比例
        VoidTest_RestoreRage = 9002,    // 战前回怒比例
        VoidTest_Attack  = 9003,        // 攻击力
        VoidTest_Defence = 9004,        // 防御力
        VoidTest_Penetration = 9005,    // 穿透
    }
}
