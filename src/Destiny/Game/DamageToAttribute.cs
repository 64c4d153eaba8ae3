/*
 * Turns part of the damage carried by a battle action into a change of one attribute, either on
 * the caster or on each target. ApplyBattleEffect reads its parameters by position from
 * methodValues and scales the percent and flat parts by the effect level. It derives one amount
 * from the action's damage and can cap that amount by a percentage of one caster attribute. A
 * HitPoint result goes through AddjustHp with a cloned damage object; any other attribute is
 * changed through MobAttributeHelper.AddAttribute. An empty BattleEffectResult is returned on
 * every path.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    /// <summary>
    /// 将伤害转换给受害者的某个属性
    /// </summary>
    class DamageToAttribute
    {
        public DamageToAttribute()
        {
        }

        /// <summary> 
        /// 伤害转属性。目前所知的有，怒气值，点数。 
        /// </summary> 
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            #region 获取数据

            // Positional parameters, each falling back to the given default when missing: 0 is the
            // percent of incoming damage, 1 a flat amount, 2 the attribute to change (an int cast
            // to AttributeType), 3 whether the caster takes the change instead of the targets, 4 a
            // cap weight in percent, and 5 the caster attribute that the cap reads.
            float damagePe = LinqHelper.GetFloat(methodValues, 0, 0);
            int addValue = LinqHelper.GetInt(methodValues, 1, 0);
            int attType = LinqHelper.GetInt(methodValues, 2, 0);
            bool isBenefitSelf = LinqHelper.GetBool(methodValues, 3, false);
            int AtackAttributeWeight = LinqHelper.GetInt(methodValues, 4, 0);
            AttributeType attributeType = LinqHelper.GetEnum<AttributeType>(methodValues, 5);

            float perLevelDamagePe = LinqHelper.GetFloat(methodValues, 6, 0);  //每级增加的攻击百分比
            int perLevelAddValue = LinqHelper.GetInt(methodValues, 7, 0);   //每级增加的固定值
            // Level scaling example: a base percent of 20 at level 3 with a per-level percent of 5
            // becomes 35, and the flat amount grows the same way.
            int samaraLv = EffectHelper.GetLevel(instance);
            damagePe += samaraLv * perLevelDamagePe;
            addValue += samaraLv * perLevelAddValue;

            #endregion 获取数据

            // Without a damage object there is nothing to convert, so no attribute changes.
            if (instance == null || instance.damage == null)
            {
                return new BattleEffectResult();
            }

            // Passed on to AddjustHp; it is false only when the action comes from a passive
            // status.
            bool isNotNomalHurtAttack = true;
            if (null != instance.Status && instance.Status.IsPassive)
            {
                // 是否会触发其他技能或者被动啥的
                isNotNomalHurtAttack = false;
            }

            // 伤害属性算出
            int strangeDamage = Mathf.CeilToInt(instance.damage.Damage * damagePe * 0.01f + addValue);            

            // 伤害类型算出
            AttributeType strangeAttType = (AttributeType)attType;

            // The computed amount is written to cloneDamage, never to instance.damage, and the
            // clone is tagged with the source of the instance. The amount above is ceil(damage ×
            // percent / 100 + flat), so 250 damage at 30 percent plus 4 gives 79.
            BattleDamage cloneDamage = instance.damage.Clone();
            cloneDamage.SetAbilityIDorStatusID(instance);

            if (isBenefitSelf == true)
            {
                int attributeValue = 0;
                // A positive weight caps the amount at weight percent of the caster's chosen
                // attribute. With an attribute of 400 and a weight of 10 the cap is 40, so 79
                // becomes 40. A weight of zero or less leaves the amount uncapped.
                if (AtackAttributeWeight > 0)
                {
                    attributeValue = instance.CasterUnit.MobModel.GetAttribute(attributeType);
                    strangeDamage = Math.Min((int)(attributeValue * AtackAttributeWeight * 0.01f), strangeDamage);
                }
                if (strangeAttType == AttributeType.HitPoint)
                {
                    cloneDamage.Damage = strangeDamage;
                    instance.CasterUnit.AddjustHp(cloneDamage, instance.CasterUnit, instance.damage.Type, false, false, isNotNomalHurtAttack, false);
                }
                else
                {
                    MobAttributeHelper.AddAttribute(instance.CasterUnit.MobModel, strangeAttType, strangeDamage);
                }
            }
            else
            {
                // Each target gets its own curAttack, but the cap always reads the caster's
                // attribute, so every target receives the same value. The shared cloneDamage is
                // overwritten before each AddjustHp call.
                for (int i = 0; i < targets.Count; i++)
                {
                    int attributeValue = 0;
                    int curAttack = strangeDamage;
                    if (AtackAttributeWeight > 0)
                    {
                        attributeValue = instance.CasterUnit.MobModel.GetAttribute(attributeType);
                        curAttack = Math.Min((int)(attributeValue * AtackAttributeWeight * 0.01f), curAttack);
                    }
                    if (strangeAttType == AttributeType.HitPoint)
                    {                        
                        cloneDamage.Damage = curAttack;
                        targets[i].AddjustHp(cloneDamage, instance.CasterUnit, instance.damage.Type, false, false, isNotNomalHurtAttack, false);
                    }
                    else
                    {
                        MobAttributeHelper.AddAttribute(targets[i].MobModel, strangeAttType, curAttack);
                    }
                }
            }
            return new BattleEffectResult();
        }
    }
}
