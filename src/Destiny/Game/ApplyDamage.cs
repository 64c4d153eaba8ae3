/*
 * Computes one damage value for a battle action from method values and deals it to each live
 * target through GetHurtDamage. The base value comes from the damage already stored on the action
 * or from a new CastAttack. It then goes through level scaling, the percent and flat parts,
 * ability enhancements, an optional per-target bonus and an optional even split. At the end the
 * total or the last dealt damage is written back to instance.damage for later effects to read.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using UnityEngine;

    internal class ApplyDamage
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var damageType = LinqHelper.GetEnum<DamageType>(methodValues, 0);
            var damage = LinqHelper.GetInt(methodValues, 1);
            var damagePercent = LinqHelper.GetFloat(methodValues, 2);
            var cumulative = LinqHelper.GetBool(methodValues, 3);
            var keepBattleDamage = LinqHelper.GetBool(methodValues, 4);
            var damagePhase = LinqHelper.GetInt(methodValues, 5);
            var damagePercentPhase = LinqHelper.GetFloat(methodValues, 6);
            var isRange = LinqHelper.GetBool(methodValues, 7);
            var splitDamage = LinqHelper.GetBool(methodValues, 8);
            var noChangeHurt = LinqHelper.GetBool(methodValues, 9);
            var damageActor = LinqHelper.GetBool(methodValues, 10, true);
            var showFloatHp = LinqHelper.GetBool(methodValues, 11);
            var damageStyle = LinqHelper.GetInt(methodValues, 12);
            var parameter = LinqHelper.GetString(methodValues, 13, "0");

            // Level scaling adds level times the phase value. For example, damage 10 with
            // damagePhase 5 at level 3 gives 25, and damagePercent 100 with damagePercentPhase 10
            // gives 130.
            var level = EffectHelper.GetLevel(instance);
            damage += level * damagePhase;
            damagePercent += level * damagePercentPhase;

            if (targets == null || targets.Count == 0)
            {
                return new BattleEffectResult();
            }

            var cacheDamge = true;

            BattleDamage battleDamage;
            // With keepBattleDamage set, the damage left on the instance by an earlier effect is
            // reused as the base instead of a new CastAttack roll.
            if (keepBattleDamage && instance.damage != null)
            {
                battleDamage = instance.damage;
            }
            else
            {
                battleDamage = instance.CasterUnit.MobModel.CastAttack(damageType);
                battleDamage.Type = damageType;

                if (instance.CastAbility != null)
                {
                    battleDamage.Damage = System.Convert.ToInt32(battleDamage.Damage * instance.CastAbility.Data.DamageRadio);
                }
            }

            // The percent applies to the base and the flat damage is added after it. For example,
            // base 200 with damagePercent 130 and damage 25 gives round(260 + 25) = 285.
            battleDamage.Damage = (int)System.Math.Round((battleDamage.Damage * damagePercent * 0.01f) + damage);
            battleDamage.IsRange = isRange;
            battleDamage.NoChangeHurt = noChangeHurt;
            battleDamage.DirectHurt = damageActor;
            battleDamage.SetAbilityIDorStatusID(instance);

            var enhanceChange = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.DamageUpPercent, instance);
            // The general enhancement and the by-damage-type enhancement are summed.
            enhanceChange += DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.DamageUpPercentByDamageType, instance, battleDamage);
            // The summed enhancement is a percent bonus, and the int cast truncates. For example,
            // 285 with a bonus of 10 gives (int)313.5 = 313.
            battleDamage.Damage = (int)(battleDamage.Damage * (1f + enhanceChange * 0.01f));

            switch (damageStyle)
            {
                // Style 1 reads parameter as "eff,statusID" and adds eff times the caster's level
                // in that status for each target beyond the first. With 3 targets, eff 5 and level
                // 2 it adds 20. If the caster lacks the status, the level is 0 and nothing is
                // added.
                case 1:
                    var param = parameter.Split(new char[] { ',' });
                    var eff = float.Parse(param[0]);
                    var statusID = int.Parse(param[1]);

                    var sta = instance.CasterUnit.StatusList.Find((a) => { return a.StatusID == statusID; });
                    var lvl = 0;
                    if (sta != null)
                    {
                        lvl = sta.Level;
                    }

                    battleDamage.Damage = Mathf.RoundToInt(battleDamage.Damage + ((targets.Count - 1) * eff * lvl));
                    break;
            }

            var averageDamage = battleDamage.Damage;
            // Splitting uses integer division, so 313 over 3 targets gives 104 each.
            if (splitDamage)
            {
                averageDamage = battleDamage.Damage / targets.Count;
            }

            battleDamage.Damage = averageDamage;

            var finalDmage = 0;
            for (var i = 0; i < targets.Count; i++)
            {
                var taker = targets[i];
                if (taker == null)
                {
                    continue;
                }

                if (taker.bNull)
                {
                    continue;
                }

                instance.damage = battleDamage;
                battleDamage = instance.damage;

                var aType = AbilityType.Normal;

                if (instance.CastAbility != null)
                {
                    aType = instance.CastAbility.Data.Type;
                    if (instance.CastAbility.Data.Type == AbilityType.Destiny)
                    {
                        // For Destiny-type abilities or statuses, the critical chance is set to
                        // 10000.
                        battleDamage.CriticalChance = 10000;
                    }
                }
                else if (instance.Status != null)
                {
                    aType = instance.Status.Data.AbilityType;
                    if (instance.Status.Data.AbilityType == AbilityType.Destiny)
                    {
                        battleDamage.CriticalChance = 10000;
                    }
                }

                battleDamage.HurtAbilityType = aType;

                if (instance.Status != null)
                {
                    // Passive statuses hide the floating HP number unless showFloatHp is set.
                    if (instance.Status.IsPassive && showFloatHp == false)
                    {
                        battleDamage.ShowFloatHp = false;
                    }
                }

                taker.GetHurtDamage(battleDamage, instance.CasterUnit, cacheDamge);

                // The value read here is battleDamage.Damage after GetHurtDamage has run.
                // Cumulative sums it over the targets; otherwise only the last target's value is
                // kept.
                if (cumulative)
                {
                    finalDmage += battleDamage.Damage;
                }
                else
                {
                    finalDmage = battleDamage.Damage;
                }
            }

            battleDamage.Damage = finalDmage;
            instance.damage = battleDamage;

            return new BattleEffectResult();
        }
    }
}
