/*
 * Changes one attribute on the caster (update mode) or on each target. The amount is a flat value
 * plus either a percent of a source unit's attribute or a count of dead units times a factor. The
 * attribute read from the source is typeA. The attribute written is typeC when non-zero, else
 * typeA. With bAppend the value overwrites the attribute; otherwise it is added, with HitPoint and
 * Rage held to their maximums.
 */
using Destiny.Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
   internal  class ChangeAttribute
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            AttributeType typeA = LinqHelper.GetEnum<AttributeType>(methodValues, 0);
            double valueToChange = LinqHelper.GetDouble(methodValues, 1);
            float changePercentB = LinqHelper.GetFloat(methodValues, 2);

            AttributeType typeC = LinqHelper.GetEnum<AttributeType>(methodValues, 3);

            bool isUpdateAttribute = LinqHelper.GetBool(methodValues, 4, false);

            double valueToChangeLevel = LinqHelper.GetDouble(methodValues, 5);
            float changePercentBLevel = LinqHelper.GetFloat(methodValues, 6);

            int fromTarget = LinqHelper.GetInt(methodValues, 7);

            bool bAppend = LinqHelper.GetBool(methodValues, 8, false);

            int changeType = LinqHelper.GetInt(methodValues, 9);
            float changeTypeValue = LinqHelper.GetFloat(methodValues, 10);

            int level = EffectHelper.GetLevel(instance);
            valueToChange += level * valueToChangeLevel;
            changePercentB += level * changePercentBLevel;

            double value = valueToChange;
            AttributeType fromType = typeA;
            AttributeType destType = typeA;
            // A typeC of 0 means the written attribute is the same as the read one.
            if ((int)typeC != 0)
            {
                destType = typeC;
            }

            MobController fromMob = null;

            if (fromTarget == 1)
            {
                fromMob = instance.CasterUnit;
            }

            // In update mode only the caster changes and targets are ignored. The source is the
            // caster either way.
            if (isUpdateAttribute)
            {
                if (fromMob == null)
                {
                    fromMob = instance.CasterUnit;
                }

                // The arguments are passed as (fromType, destType) into parameters named
                // (fromType, destType), so the roles match inside the callee.
                ChangeAttributeToMob(instance.CasterUnit, fromType, destType, value, changePercentB, fromMob, bAppend, instance, changeType, changeTypeValue);

            }
            else
            {
                if (targets != null)
                {
                    for (int i = 0; i < targets.Count; i++)
                    {
                        // Once set, fromMob stays fixed. Without fromTarget 1, every target
                        // therefore reads from the first non-null target in the list.
                        if (fromMob == null)
                        {
                            fromMob = targets[i];
                        }
                        ChangeAttributeToMob(targets[i], fromType, destType, value, changePercentB, fromMob, bAppend, instance, changeType, changeTypeValue);
                    }
                }
            }


            return new BattleEffectResult();
        }

        /// <summary>
        /// bReplace receives the caller's bAppend, so true means overwrite. Nothing happens when
        /// either unit is null.
        /// </summary>
        private static void ChangeAttributeToMob(MobController mob, AttributeType fromType, AttributeType destType, double value, float changePercent, MobController fromMob, bool bReplace, BattleActionInstance instance, int changeType, float changeTypeValue)
        {
            if (fromMob == null)
            {
                return;
            }
            if (mob == null)
            {
                return;
            }

            switch (changeType)
            {
                case 0:
                    // Type 0 adds a percent of the source attribute: value 50, percent 10 and
                    // attribute 2000 give 250.
                    value += (changePercent * 0.01f * fromMob.MobModel.GetAttribute(fromType));
                    break;
                case 1:
                    // Type 1 replaces the flat and level value entirely: source attribute × dead
                    // count × changeTypeValue. Enemy-category units count dead enemies, and others
                    // count the player's own dead. Attribute 100, 3 dead and factor 0.5 give 150.
                    if (mob.Category == FacadeCategoryEnum.Enemy)
                    {
                        value = fromMob.MobModel.GetAttribute(fromType) * BattleCache.GetInstance().DiedEnemyUnitCount * changeTypeValue;
                    }
                    else
                    {
                        value = fromMob.MobModel.GetAttribute(fromType) * BattleCache.GetInstance().DiedMyUnitCount * changeTypeValue;
                    }
                    break;
                default:
                    break;
            }

            //塑能概念，生成的兵能不能被塑能技能修改生成兵的移速和攻击速度
            if (mob.IsSummonOriginal && BattleCache.GetInstance().ListSummonUnitAttrChange != null)
            {
                // For an original summon unit, an attribute listed in ListSummonUnitAttrChange is
                // left unchanged by this effect.
                for (int iCount = 0, jCount = BattleCache.GetInstance().ListSummonUnitAttrChange.Count; iCount < jCount; ++iCount)
                {
                    AttributeValue summonUnitAttrChange = BattleCache.GetInstance().ListSummonUnitAttrChange[iCount];
                    if (summonUnitAttrChange.Type == destType)
                    {
                        return;
                    }
                }
            }


            if (bReplace)
            {
                // The (int) cast truncates toward zero, so 12.9 writes 12.
                MobAttributeHelper.SetAttributeValue(mob.MobModel, destType, (int)value);
            }
            else
            {
                switch (destType)
                {
                    case AttributeType.HitPoint:
                        // Convert.ToInt32 rounds to the nearest integer, with ties to even, unlike
                        // the truncating cast used when overwriting.
                        MobAttributeHelper.ChangeAttributeWithLimit(mob.MobModel, destType, AttributeType.MaxHitPoint, System.Convert.ToInt32(value));
                        break;
                    case  AttributeType.Rage:
                        MobAttributeHelper.ChangeAttributeWithLimit(mob.MobModel, destType, AttributeType.MaxRage, System.Convert.ToInt32(value));
                        break;
                    case AttributeType.AbsorbDamage:
                        {
                            // A negative absorb change applies when there is no status, or when
                            // the status's AbsorbDamage is above zero; otherwise it is skipped.
                            if (value >= 0)
                            {
                                MobAttributeHelper.AddAttribute(mob.MobModel, destType, value);
                            }
                            else
                            {
                                if (instance.Status != null)
                                {
                                    if (instance.Status.AbsorbDamage > 0)
                                    {
                                        MobAttributeHelper.AddAttribute(mob.MobModel, destType, value);
                                    }
                                }
                                else
                                {
                                    MobAttributeHelper.AddAttribute(mob.MobModel, destType, value);
                                }
                            }
                        }
                        break;
                    default:
                        {
                            MobAttributeHelper.AddAttribute(mob.MobModel, destType, value);
                        }
                        break;
                }
            }

        }


    }
}
