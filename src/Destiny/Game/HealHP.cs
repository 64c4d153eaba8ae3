/*
 * Heals units by building an amount for each target, passing it through enhancement, victim and
 * summon handling, scaling it, and applying it with AddjustHp while firing heal triggers.
 * Parameters are read from methodValues by position, and several of them are scaled by the effect
 * level. Targets come from the targets argument when it has entries, otherwise from
 * instance.TargetList, and both loops run the same steps. The heal is carried in instance.damage,
 * which is replaced or overwritten for each target, so after the call it holds the last target's
 * values.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;
namespace Destiny.Game
{
    /// <summary>
    /// 恢复HP。下次伤害造成之前自己受到的伤害转移给对方HP
    /// </summary>
    class HealHP
    {
        public HealHP()
        {          
        }

        /// <summary> 
        /// 恢复目标HP,恢复基础＋自己攻击力／图腾比例的HP实际基础 
        /// 必须要有targets这个参数，会根据是什么类型的目标来设置实际基础HP与恢复HP的数值... 
        /// </summary> 
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            #region 获取数据

            // Positional parameters with their defaults: 0 is the percent of the target's
            // attribute and 1 a flat amount. 2 is the attribute type as an int, and 3 the final
            // heal percent, where 100 leaves the amount unchanged. 4 is isShowFloatFont, 5
            // isTrigger_SelfBegin, and 9 splits the total over the targets. 10 sets DirectHeal, 11
            // reuses the recorded damage, and 12 and 13 control summon scaling. 14 enables the
            // heal triggers, 15 is the passive flag for VictimTakingHeal, and 16 the percent for
            // the caster-attack bonus. Entries 6, 7, 8 and 17 are per-level increments.
            float attackPe = LinqHelper.GetFloat(methodValues, 0, 0);
            int addValue = LinqHelper.GetInt(methodValues, 1, 0);
            int attType = LinqHelper.GetInt(methodValues, 2, 2);
            float healHpPe = LinqHelper.GetFloat(methodValues, 3, 100);//在默认情况，治疗加成这个属性不生效
            bool isShowFloatFont = LinqHelper.GetBool(methodValues, 4, false);//false表示显示攻击者的加成
            bool direct = LinqHelper.GetBool(methodValues, 10, true);//设置是否直接加成还是加到currentHp上
            float perLevelAttackPe = LinqHelper.GetFloat(methodValues, 6, 0);  //每级增加的攻击百分比
            int perLevelAddValue = LinqHelper.GetInt(methodValues, 7, 0);   //每级增加的固定值
            float perLevelStrongHealPe = LinqHelper.GetFloat(methodValues, 8, 0);  //每级增加的成功率百分比
            bool isTrigger_AfterHeal = LinqHelper.GetBool(methodValues, 9, false);    //是否将治疗量平均分给所有目标
            bool isTrigger_SelfBegin = LinqHelper.GetBool(methodValues, 5, true);
            bool isUseRecordDamage = LinqHelper.GetBool(methodValues, 11, false); //是否使用状态创建时记录的数值（用在转化无法确定数值的治疗上）
            int SummonForceType = LinqHelper.GetInt(methodValues, 12, 0);
            float SummonForceValue = LinqHelper.GetFloat(methodValues, 13, 0f);
            bool isTrigger_SelfCrit = LinqHelper.GetBool(methodValues, 14, true); //是否触发治疗相关的技能Buff
            bool IsPassivity = LinqHelper.GetBool(methodValues, 15, false); //该HP增加是否算作被动，主要用在治疗加成效果中判断加成HP的比例
            float perLevelStrongHealPePerOne = LinqHelper.GetFloat(methodValues, 16, 100); //每级增加的点对点成功率百分比
            float strongHealAddLv = LinqHelper.GetFloat(methodValues, 17, 0f);
            // Example: at level 2, a flat base of 50 with a per-level flat of 10 gives addValue
            // 70, and a healHpPe of 100 with a per-level 5 becomes 110.
            int samaraLv = EffectHelper.GetLevel(instance);
            attackPe += samaraLv * perLevelAttackPe;
            addValue += samaraLv * perLevelAddValue;
            healHpPe += samaraLv * perLevelStrongHealPe;
            perLevelStrongHealPePerOne += samaraLv * strongHealAddLv;
            #endregion 获取数据

            if (targets == null)
            {
                return new BattleEffectResult();
            }
            // With index 11 set, every target is healed from the damage value the instance held at
            // entry. That value is read once here because instance.damage.Damage is overwritten
            // later in each pass.
            bool hasRecord = isUseRecordDamage && instance.damage != null;
            int recordDamage = hasRecord ? instance.damage.Damage : 0;
            // When targets is empty, the instance's own TargetList is used instead; with both
            // empty, nothing is healed.
            if (targets.Count > 0)
            {
                for (int i = 0, imax = targets.Count; i < imax; i++)
                {
                    MobController target = targets[i];
                    if (hasRecord)
                    {
                        instance.damage.Damage = recordDamage;
                    }
                    else
                    {
                        // Base heal is attribute × attackPe / 100 + addValue, truncated, so an
                        // attribute of 800 at 25 percent plus 50 gives 250. CastHeal on the caster
                        // then returns a damage object that replaces instance.damage.
                        int attributeValue = (int)(target.MobModel.GetAttribute((AttributeType)attType) * attackPe * 0.01f) + addValue;
                        instance.damage = instance.CasterUnit.MobModel.CastHeal(attributeValue, true);
                        // When isShowFloatFont is false, a bonus is added. It takes the larger of
                        // the caster's physical and spell attack, adds the caster's
                        // IncreaseHealing and the target's HealingIncreaseTaken, and multiplies by
                        // perLevelStrongHealPePerOne percent with rounding. For example, (600 + 40
                        // + 10) at 100 percent adds 650.
                        if (!isShowFloatFont)
                        { 
                            // 只有能够显示浮动头顶飘字的技能才做特殊处理

                            int attack = instance.CasterUnit.MobModel.GetAttribute(AttributeType.PhysicalAttack);
                            int spell = instance.CasterUnit.MobModel.GetAttribute(AttributeType.SpellAttack);
                            int max = (attack <= spell ? spell : attack);

                            int curAdd = instance.CasterUnit.MobModel.GetAttribute(AttributeType.IncreaseHealing);
                            int dstAdd = target.MobModel.GetAttribute(AttributeType.HealingIncreaseTaken);
                            instance.damage.Damage += Mathf.RoundToInt((max + curAdd + dstAdd) * perLevelStrongHealPePerOne * 0.01f);                            
                        }
                    }
                    
                    // 技能的Buff提升效果算法，必须在GetAttribute之后                    
                    float moreLueHp = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.HealUpPercent, instance, null);
                    // The HealUpPercent enhancement raises the amount by that percent with
                    // truncation, so 250 with 20 becomes 300.
                    instance.damage.Damage = (int)(instance.damage.Damage * (1f + moreLueHp * 0.01f));
                    instance.damage.DirectHeal = direct;

                    // VictimTakingHeal sees the amount before the summon, percent and split steps
                    // that follow.
                    target.MobModel.VictimTakingHeal(instance.damage, IsPassivity);
                    if (isTrigger_SelfCrit)
                    {
                        BattleAbilityHelper.TriggerForInstance(instance.CasterUnit, BattleTriggerType.TriggerHealDamage, instance, new List<MobController> { target }, false);
                    }
                    //treeHealAttribute召唤单位属性增加战斗力类型标识，0 无加成,1按照百分比做加成,2按照召唤生物AttributeValues小表里定义公式做加成  
                    switch (SummonForceType)
                    {
                        case 0:
                            break;
                        // Only type 1 changes the amount, through ChangeDamageBySummonUnit with
                        // SummonForceValue; 0, 2 and any other value leave it unchanged.
                        case 1:
                            instance.damage.Damage = instance.damage.ChangeDamageBySummonUnit(SummonForceValue);
                            break;
                        case 2:
                            break;
                    }
                    int total = instance.damage.Damage;
                    if (isTrigger_SelfCrit && instance.damage.IsCritical)
                    {
                        BattleAbilityHelper.TriggerForInstance(instance.CasterUnit, BattleTriggerType.TriggerHealSuccessfully, instance, new List<MobController> { target }, true);
                    }

                    // Final scaling rounds up, so 300 at 110 percent gives 330. With the split
                    // flag and 3 targets, each target then gets 330 / 3 = 110 by integer division.
                    total = Mathf.CeilToInt(total * healHpPe * 0.01f);
                    if (isTrigger_AfterHeal)
                    {
                        total /= imax;
                    }

                    instance.damage.SetAbilityIDorStatusID(instance);//治疗统计用此接口，效果导致的，填状态ID，技能产生的，技能ID
                    instance.damage.Damage = total;
                    // The heal is applied with the computed total. TriggerHealHP then fires with
                    // the target, not the caster, as the triggering unit.
                    target.AddjustHp(instance.damage, instance.CasterUnit, instance.damage.Type, false, false, isTrigger_SelfBegin);
                    if (isTrigger_SelfCrit)
                    {
                        BattleAbilityHelper.TriggerForInstance(target, BattleTriggerType.TriggerHealHP, instance,
                            new List<MobController> { target }, true);
                    }
                }
            }
            else if (instance.TargetList.Count > 0)
            {
                // Runs the same steps as the loop above over instance.TargetList. The only
                // difference is that TriggerHealDamage is fired with its last argument true
                // instead of false.
                for (int i = 0, imax = instance.TargetList.Count; i < imax; i++)
                {
                    MobController target = instance.TargetList[i];
                    if (hasRecord)
                    {
                        instance.damage.Damage = recordDamage;
                    }
                    else
                    {
                        int attributeValue = (int)(target.MobModel.GetAttribute((AttributeType)attType) * attackPe * 0.01f) + addValue;
                        instance.damage = instance.CasterUnit.MobModel.CastHeal(attributeValue, true);
                        if (!isShowFloatFont)
                        {
                            // 只有能够显示浮动头顶飘字的技能才做特殊处理

                            int attack = instance.CasterUnit.MobModel.GetAttribute(AttributeType.PhysicalAttack);
                            int spell = instance.CasterUnit.MobModel.GetAttribute(AttributeType.SpellAttack);
                            int max = (attack <= spell ? spell : attack);

                            int curAdd = instance.CasterUnit.MobModel.GetAttribute(AttributeType.IncreaseHealing);
                            int dstAdd = target.MobModel.GetAttribute(AttributeType.HealingIncreaseTaken);
                            instance.damage.Damage += Mathf.RoundToInt((max + curAdd + dstAdd) * perLevelStrongHealPePerOne * 0.01f);
                        }
                    }

                    // 技能的Buff提升效果算法，必须在GetAttribute之后                    
                    float moreLueHp = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.HealUpPercent, instance, null);
                    instance.damage.Damage = (int)(instance.damage.Damage * (1f + moreLueHp * 0.01f));
                    instance.damage.DirectHeal = direct;

                    target.MobModel.VictimTakingHeal(instance.damage, IsPassivity);
                    if (isTrigger_SelfCrit)
                    {
                        BattleAbilityHelper.TriggerForInstance(instance.CasterUnit, BattleTriggerType.TriggerHealDamage, instance, new List<MobController> { target }, true);
                    }
                    //treeHealAttribute召唤单位属性增加战斗力类型标识，0 无加成,1按照百分比做加成,2按照召唤生物AttributeValues小表里定义公式做加成  
                    switch (SummonForceType)
                    {
                        case 0:
                            break;
                        case 1:
                            instance.damage.Damage = instance.damage.ChangeDamageBySummonUnit(SummonForceValue);
                            break;
                        case 2:
                            break;
                    }
                    int total = instance.damage.Damage;
                    if (isTrigger_SelfCrit && instance.damage.IsCritical)
                    {
                        BattleAbilityHelper.TriggerForInstance(instance.CasterUnit, BattleTriggerType.TriggerHealSuccessfully, instance, new List<MobController> { target }, true);
                    }

                    total = Mathf.CeilToInt(total * healHpPe * 0.01f);
                    if (isTrigger_AfterHeal)
                    {
                        total /= imax;
                    }

                    instance.damage.SetAbilityIDorStatusID(instance);//治疗统计用此接口，效果导致的，填状态ID，技能产生的，技能ID
                    instance.damage.Damage = total;
                    target.AddjustHp(instance.damage, instance.CasterUnit, instance.damage.Type, false, false, isTrigger_SelfBegin);
                    if (isTrigger_SelfCrit)
                    {
                        BattleAbilityHelper.TriggerForInstance(target, BattleTriggerType.TriggerHealHP, instance,
                            new List<MobController> { target }, true);
                    }
                }
            }
            return new BattleEffectResult();
        }
    }
}
