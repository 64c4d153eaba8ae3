/*
 * Creates a battle status through StatusFactory and applies it, once per non-null recipient,
 * either to the caster alone or to the supplied targets. For each recipient it derives a stack
 * count (optionally scaled by missing HP), a duration in turns, a damage value, and the owning
 * ability and stone IDs. It then copies target selection, the passive flag and history targets
 * from the triggering status or the cast ability. With isAssign set, each new status replaces
 * instance.Status, and later iterations read that replacement, so the order of targets matters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
using Random = UnityEngine.Random;


namespace Destiny.Game
{
    /// <summary>
    /// 添加状态
    /// </summary>
    class AddStatus
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int statusID = methodValues.GetInt(0, 0);
            float delayDuration = methodValues.GetFloat(1, -1);
            int multiple = methodValues.GetInt(2, 1);
            bool caster = methodValues.GetBool(3, true);
            int statusTypeID = methodValues.GetInt(4, 0);
            bool isAssign = methodValues.GetBool(5, false);
            float lifeRatios = methodValues.GetFloat(6, 0);
            float changeRatios = methodValues.GetFloat(7, 0);
            bool isCurrentHpConvert = methodValues.GetBool(8, false);

            int level = EffectHelper.GetLevel(instance);
            // The duration defaults to -1, and the level adds level times lifeRatios, e.g. 5
            // seconds, ratio 0.5 and level 2 give 6.
            delayDuration += level * lifeRatios;

            // A configured multiple of 0 is treated as 1.
            if (multiple == 0)
            {
                multiple = 1;
            }

            BattleStatus status;
            List<MobController> theTargets = new List<MobController>();
            if (caster)
            {
                theTargets.Add(instance.CasterUnit);
            }
            else
            {
                if (targets != null)
                {
                    theTargets.AddRange(targets);
                }
            }

            int newDuration = 0;
            // The level is incremented only after the duration scaling, so CreateStatus receives
            // the level plus one.
            level++;
            for (int i = 0; i < theTargets.Count; i++)
            {

                if (theTargets[i] == null)
                {
                    continue;
                }

                int newMultiple = multiple;
                // Stacks scale with missing HP, e.g. changeRatios 10, multiple 1 and HP 600/1000
                // give (1 - 0.6) / 0.1 * 1 = 4. With isCurrentHpConvert, the 1 is replaced by the
                // triggering status's recorded attribute.
                if (changeRatios > 0)
                {
                    float targetHp = theTargets[i].MobModel.GetAttribute(AttributeType.HitPoint);
                    float maxHp = theTargets[i].MobModel.GetAttribute(AttributeType.MaxHitPoint);
                    float currentRate = targetHp / maxHp;
                    float overHpRate = 1;
                    if (isCurrentHpConvert)
                    {
                        if (instance.Status != null)
                            overHpRate = instance.Status.LastRecordAttribute; //上一个状态记录的属性
                    }
                    newMultiple = Mathf.RoundToInt((overHpRate - currentRate) / (changeRatios * 0.01f) * multiple);
                }
                // A result of zero or less skips this target, e.g. a target at full HP when
                // changeRatios is positive.
                if (newMultiple <= 0)
                {
                    continue;
                }

                // Seconds are converted to turns and truncated, e.g. 2.5 seconds at 10 turns per
                // second give 25. A non-positive duration becomes -1.
                if (delayDuration > 0)
                {
                    newDuration = (int)(delayDuration * TurnManager.TurnPerSeconds);
                }
                else
                {
                    newDuration = -1;
                }

                // The damage stored on the instance is reused only when it is positive. Otherwise
                // a fresh attack is computed from the caster's attack type.
                BattleDamage damage;
                //判断instance上是否有伤害信息，有则为伤害信息，无则实时计算
                if (instance.damage != null && instance.damage.Damage > 0)
                    damage = instance.damage;
                else
                    damage = instance.CasterUnit.MobModel.CastAttack(instance.CasterUnit.MobModel.AtkType);

                //如果instance上有记录ability或者神格的信息，要赋值
                int abilityID = 0;
                int stoneID = 0;
                bool isStoneCast = false;
                // Owner ability and stone IDs on the caster take priority. Only when both are zero
                // are the IDs taken from the triggering status, or failing that from the cast
                // ability.
                if (instance.CasterUnit != null && instance.CasterUnit.OwnerAbilityID > 0)
                {
                    abilityID = instance.CasterUnit.OwnerAbilityID;
                    isStoneCast = true;
                }
                if (instance.CasterUnit != null && instance.CasterUnit.OwnerStoneID > 0)
                {
                    stoneID = instance.CasterUnit.OwnerStoneID;
                    isStoneCast = true;
                }
                if (!isStoneCast)
                {
                    if (instance.Status != null)
                    {
                        abilityID = instance.Status.AbilityID;
                        stoneID = instance.Status.StoneID;
                    }
                    else if (instance.CastAbility != null)
                    {
                        abilityID = instance.CastAbility.AbilityID;
                        stoneID = instance.CastAbility.StoneID;
                    }
                }

                //状态配置了所属技能时，表示这个状态属于这个技能
                BattleStatusSource theSource = Destiny.Framework.SourceCache<BattleStatusSource>.GetSource(statusID);
                // A status configured with a BelongToAbilityID overrides the ability ID but leaves
                // the stone ID as found.
                if (theSource.BelongToAbilityID > 0)
                    abilityID = theSource.BelongToAbilityID;

                status = StatusFactory.CreateStatus(statusID, newDuration, damage, instance, theTargets[i], newMultiple, statusTypeID, abilityID, stoneID, level);
                // The triggering status takes priority over the cast ability as the source of
                // selection targets, the passive flag and history targets. When neither exists,
                // these fields keep whatever CreateStatus gave them.
                if (instance.Status != null)
                {
                    status.SelectTargets = instance.Status.SelectTargets;
                    BattleSyncManager.LogD(false, false, "status instance: Target", status.SelectTargets != null ? status.SelectTargets.Count.ToString() : "null",
                            (status.SelectTargets != null && status.SelectTargets.Count > 0 && status.SelectTargets[0] != null) ? status.SelectTargets[0].transform.position.ToString() : string.Empty);
                    status.IsPassive = instance.Status.IsPassive;//被动状态信息传递
                    status.HistoryTargets = instance.Status.HistoryTargets;

                }
                else if (instance.CastAbility != null)
                {
                    status.SelectTargets = instance.CastAbility.SelectTargets;
                    BattleSyncManager.LogD(false, false, "status instance: Target", status.SelectTargets != null ? status.SelectTargets.Count.ToString() : "null",
                        (status.SelectTargets != null && status.SelectTargets.Count > 0 && status.SelectTargets[0] != null) ? status.SelectTargets[0].transform.position.ToString() : string.Empty);
                    status.IsPassive = instance.CastAbility.IsPassive;//被动状态信息传递
                    status.HistoryTargets = instance.CastAbility.HistoryTargets;

                }
                // Assigning before AddStatus lets that call see the new status as instance.Status.
                // The Counter is inherited from the status being replaced.
                if (isAssign)
                {
                    if (instance.Status != null)
                    {
                        status.Counter = instance.Status.Counter;
                    }
                    instance.Status = status;
                }
                // The duration passed here is the one stored on the created status, not
                // newDuration directly.
                BattleStatusHelper.AddStatus(instance, instance.CasterUnit, theTargets[i], status, status.Duration);
                // This repeats the assignment after AddStatus. If instance.Status is still the new
                // status, the Counter copy changes nothing.
                if (isAssign)
                {
                    if (instance.Status != null)
                    {
                        status.Counter = instance.Status.Counter;
                    }
                    instance.Status = status;
                }
            }

            return new BattleEffectResult();
        }
    }
}
