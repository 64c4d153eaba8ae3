/*
 * Builds one damage packet from the damage a status carries, or from the caster's own attack when
 * no status damage exists, and deals it to every usable target. The packet is scaled by a percent
 * and a flat amount that grow with level, then by the ability enhancements, then by one optional
 * extra formula. The eleven settings are read by position from methodValues, indices 0 to 10. The
 * finished packet then replaces instance.damage, so later effects in the same action read the
 * per-target amount; the old packet's IsNormalAttack flag is carried over.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 根据状态提供伤害,状态的作用是提供伤害的公式，状态触发前一个效果提供伤害与目标参数
    /// </summary>
    public class ApplyDamageByStatus
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {

            DamageType damageType = LinqHelper.GetEnum<DamageType>(methodValues, 0);

            int addDamage = LinqHelper.GetInt(methodValues, 1);
            float addDamagePercent = LinqHelper.GetFloat(methodValues, 2);
            int addDamageLevel = LinqHelper.GetInt(methodValues, 3);
            float addDamagePercentLevel = LinqHelper.GetFloat(methodValues, 4);
            bool isRange = LinqHelper.GetBool(methodValues, 5);
            bool distributeDamage = LinqHelper.GetBool(methodValues, 6);
            int historyDamageType = LinqHelper.GetInt(methodValues, 7);
            string skillParameter = LinqHelper.GetString(methodValues, 8);
            bool isShowHurtTextAlways = LinqHelper.GetBool(methodValues, 9, false);
            bool isShowDamageSchool = LinqHelper.GetBool(methodValues, 10);

            // Level growth is linear in both parts: at level 3 with addDamage 50 and
            // addDamageLevel 10, the flat part becomes 80.
            int level = EffectHelper.GetLevel(instance);
            addDamage += level * addDamageLevel;
            addDamagePercent += level * addDamagePercentLevel;

            // With no targets nothing is dealt and instance.damage keeps its previous packet.
            if (targets == null || targets.Count == 0)
            {
                return new BattleEffectResult();
            }

            BattleDamage tempDamage = new BattleDamage();

            // Without stored status damage the base is the caster's attack of damageType. With no
            // caster either, there is nothing to scale and the effect ends.
            if (instance.Status == null || instance.Status.Damage == null)
            {
                if (instance.CasterUnit != null)
                {
                    tempDamage = instance.CasterUnit.MobModel.CastAttack(damageType);
                    tempDamage.Type = damageType;
                    // addDamagePercent is a percent of the base: base 200, percent 150 and flat 80
                    // give round(200 * 1.5 + 80) = 380.
                    tempDamage.Damage = (int)Mathf.Round(tempDamage.Damage * addDamagePercent * 0.01f + addDamage);
                }
                else
                {
                    return new BattleEffectResult();
                }
            }
            else
            {
                // Both branches clone the status's packet, so the status keeps its own stored
                // damage. With isShowDamageSchool the clone keeps its critical, penetration and
                // increase fields; otherwise they are zeroed, so the status's stored modifiers do
                // not carry into this hit.
                if (isShowDamageSchool)
                {
                    tempDamage = instance.Status.Damage.Clone();
                    tempDamage.Damage = (int)Mathf.Round(instance.Status.Damage.Damage * addDamagePercent * 0.01f + addDamage);
                    tempDamage.Type = damageType;
                }
                else
                {
                    tempDamage = instance.Status.Damage.Clone();
                    tempDamage.CriticalChance = 0;
                    tempDamage.IsCritical = false;
                    tempDamage.CriticalRatio = 0;
                    tempDamage.DamageIncrease_Percent = 0;
                    tempDamage.Penetration = 0;
                    tempDamage.IgnoreDefendPercent = 0;
                    tempDamage.RangeDamageIncrease_Percent = 0;
                    tempDamage.Damage = (int)Mathf.Round(instance.Status.Damage.Damage * addDamagePercent * 0.01f + addDamage);
                    tempDamage.Type = damageType;
                }

            }
            // The ability id and level come from the status when one exists, otherwise from the
            // cast ability when there is one.
            if (instance.Status != null)
            {
                tempDamage.AbilityID = instance.Status.AbilityID;
                tempDamage.Level = instance.Status.Level;
            }
            else if (instance.CastAbility != null)
            {
                tempDamage.AbilityID = instance.CastAbility.AbilityID;
                tempDamage.Level = instance.CastAbility.Level;
            }

            tempDamage.IsRange = isRange;
            tempDamage.DirectHurt = false;

            tempDamage.SetAbilityIDorStatusID(instance);

            // The general enhancement and the by-damage-type enhancement are summed.
            float DamageUpPercent = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.DamageUpPercent, instance, null);
            // The by-type lookup receives tempDamage, so it must run after Type has been set
            // above.
            DamageUpPercent += DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.DamageUpPercentByDamageType, instance, tempDamage);

            // The result is truncated: 380 with a 25 percent bonus gives (int)(380 * 1.25) = 475.
            tempDamage.Damage = (int)(tempDamage.Damage * (1 + DamageUpPercent * 0.01f));

            // historyDamageType selects an extra formula whose numbers are parsed from the
            // skillParameter text. 0 and any unlisted value leave the damage unchanged.
            switch (historyDamageType)
            {
                case 1:
                    tempDamage.Damage = tempDamage.ChangeDamageBySummonUnit(float.Parse(skillParameter));
                    break;
                case 2:
                    // This multiplies by the status's stack count and a factor, for example 475 *
                    // 3 stacks * 0.4 = 570.
                    tempDamage.Damage = Mathf.RoundToInt(tempDamage.Damage * instance.Status.StackNumber * float.Parse(skillParameter));
                    break;
                case 3:
                    {
                        // Here skillParameter reads "percent,statusID". Each target beyond the
                        // first adds percent times the caster's level of that status. The level is
                        // 0 when the caster lacks the status, which adds nothing. With 3 targets,
                        // percent 20 and status level 2, the formula adds 2 * 20 * 2 = 80.
                        string[] values = skillParameter.Split(',');
                        float newDamagePercent = float.Parse(values[0]);
                        int statusID = int.Parse(values[1]);

                        BattleStatus status = instance.CasterUnit.StatusList.Find(item => item.StatusID == statusID);

                        int statusLevel = 0;
                        if (status != null)
                        {
                            statusLevel = status.Level;
                        }
                        tempDamage.Damage = Mathf.RoundToInt(tempDamage.Damage + (targets.Count - 1) * newDamagePercent * statusLevel);
                    }
                    break;
                default:
                    break;


            }

            int finalDamage;
            // The split divides by the full list count, including null or bNull entries that the
            // loop skips. Integer division drops the remainder, so 475 over 2 targets deals 237
            // each.
            if (distributeDamage)
            {
                finalDamage = tempDamage.Damage / targets.Count;
            }
            else
            {
                finalDamage = tempDamage.Damage;
            }

            tempDamage.Damage = finalDamage;

            for (int t = 0; t < targets.Count; t++)
            {
                MobController target = targets[t];
                if (target == null)
                {
                    continue;
                }

                if (target.bNull)
                {
                    continue;
                }

                // The same packet object is handed to every target, so fields changed inside the
                // loop carry over to later targets.
                AbilityType abilityType = AbilityType.Normal;
                if (instance.Status != null)
                {
                    abilityType = instance.Status.Data.AbilityType;

                    if (instance.Status.Data.AbilityType == AbilityType.Destiny)
                    {
                        tempDamage.CriticalChance = 10000;
                    }
                }

                tempDamage.HurtAbilityType = abilityType;
                // A passive status hides the floating number unless index 9 asks to show it every
                // time.
                if (instance.Status != null && instance.Status.IsPassive)
                {
                    if (!isShowHurtTextAlways)
                        tempDamage.ShowFloatHp = false;
                }

                target.GetHurtDamage(tempDamage, instance.CasterUnit);
            }
            // The new packet replaces the previous one for later effects but inherits its
            // normal-attack flag.
            if (instance.damage != null)
            {
                tempDamage.IsNormalAttack = instance.damage.IsNormalAttack;
            }
            instance.damage = tempDamage;
            return new BattleEffectResult();
        }
    }
}
