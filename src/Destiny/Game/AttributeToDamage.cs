/*
 * Turns an attribute value into damage: a percent of the chosen attribute plus a flat amount, both
 * growing with level. The attribute is read from the caster (targetType 1), the status owner (2),
 * every target summed (3), or otherwise the first target. The amount is stored in instance.damage,
 * which is created if absent. Target type 2 also assigns that same packet to the status's Damage.
 * With loseAttribute set, the amount is also taken out of the attribute it was computed from.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    class AttributeToDamage
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {

            float percent = LinqHelper.GetFloat(methodValues, 0);
            int damage = LinqHelper.GetInt(methodValues, 1);
            int attributeType = LinqHelper.GetInt(methodValues, 2);
            int targetType = LinqHelper.GetInt(methodValues, 3);
            float levelPercent = LinqHelper.GetFloat(methodValues, 4);
            int levelDamage = LinqHelper.GetInt(methodValues, 5);
            bool isRange = LinqHelper.GetBool(methodValues, 6);
            bool loseAttribute = LinqHelper.GetBool(methodValues, 7);
            int level = EffectHelper.GetLevel(instance);
            percent += level * levelPercent;
            damage += level * levelDamage;
            // Index 2 is cast straight to the enum, so its number must match an AttributeType
            // value.
            AttributeType aType = (AttributeType)attributeType;

            if (instance.damage == null)
            {
                instance.damage = new BattleDamage();
            }
            instance.damage.IsRange = isRange;

            int totalDamage = 0;
            if (targetType == 1)
            {
                int attribute = instance.CasterUnit.MobModel.GetAttribute(aType);
                // Rounding is upward: attribute 255, percent 10 and flat 3 give ceil(25.5 + 3) =
                // 29.
                totalDamage = Mathf.CeilToInt(attribute * percent * 0.01f + damage);
                totalDamage = GetLoseAttribute(loseAttribute, attribute, totalDamage);
                instance.damage.Damage = totalDamage;
                if (loseAttribute)
                {
                    // Subtracting the positive damage drains the same attribute that produced it.
                    MobAttributeHelper.AddAttribute(instance.CasterUnit.MobModel, aType, -totalDamage);
                }
            }
            else if (targetType == 2)
            {
                int attribute = instance.Status.Owner.MobModel.GetAttribute(aType);
                totalDamage = Mathf.CeilToInt(attribute * percent * 0.01f + damage);
                totalDamage = GetLoseAttribute(loseAttribute, attribute, totalDamage);
                instance.damage.Damage = totalDamage;
                instance.Status.Damage = instance.damage;
                if (loseAttribute)
                {
                    MobAttributeHelper.AddAttribute(instance.Status.Owner.MobModel, aType, -totalDamage);
                }
            }
            else if (targetType == 3)
            {
                // Each target contributes and loses its own amount, and only the sum is stored as
                // the damage.
                for (int i = 0, j = targets.Count; i < j; i++)
                {
                    if (targets[i] == null)
                    {

                        continue;
                    }
                    int attribute = targets[i].MobModel.GetAttribute(aType);
                    int tempDamage = Mathf.CeilToInt(attribute * percent * 0.01f + damage);
                    tempDamage = GetLoseAttribute(loseAttribute, attribute, tempDamage);
                    totalDamage += tempDamage;
                    if (loseAttribute)
                    {
                        MobAttributeHelper.AddAttribute(targets[i].MobModel, aType, -tempDamage);
                    }
                }
                instance.damage.Damage = totalDamage;
            }
            else
            {
                // Any other targetType uses only the first target and ends early on an empty list.
                if (targets.Count == 0)
                {

                    return new BattleEffectResult();
                }
                int attribute = targets[0].MobModel.GetAttribute(aType);
                totalDamage = Mathf.CeilToInt(attribute * percent * 0.01f + damage);
                totalDamage = GetLoseAttribute(loseAttribute, attribute, totalDamage);
                instance.damage.Damage = totalDamage;
                if (loseAttribute)
                {
                    MobAttributeHelper.AddAttribute(targets[0].MobModel, aType, -totalDamage);
                }
            }
            return new BattleEffectResult();
        }

        /// <summary>
        /// GetLoseAttribute only alters negative amounts while draining. It turns them positive and
        /// caps them at the attribute, so the drain cannot push the attribute below zero. Attribute
        /// 100 with -30 gives 30. Attribute 40 with -60 gives 40.
        /// </summary>
        private static int GetLoseAttribute(bool loseAttribute, int attribute, int damage)
        {
            if (loseAttribute && damage < 0)
            {
                if (attribute + damage < 0)
                {
                    damage = attribute;
                }
                if (damage < 0)
                {
                    damage = -damage;
                }
            }
            return damage;
        }
    }
}
