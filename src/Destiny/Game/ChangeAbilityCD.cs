/*
 * Changes the Rage attribute of the targets (targetType 0) or of the caster (targetType 1, the
 * default). The change adds a percent of MaxRage plus a multiple of the rage gained per second,
 * both growing with level. The result is clamped to the range 0 to MaxRage. Units that are
 * CastAbilityByCDController are skipped, so only other controllers change.
 */
using Destiny.Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
   internal  class ChangeAbilityCD
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int targetType = LinqHelper.GetInt(methodValues, 0, 1);
            float changeCDPercent = LinqHelper.GetFloat(methodValues, 1, 0);
            float addRage = LinqHelper.GetFloat(methodValues, 2, 0);

            float changeCDPercentLevel = LinqHelper.GetFloat(methodValues, 3, 0);
            float addRageLevel = LinqHelper.GetFloat(methodValues, 4, 0);

            int level = EffectHelper.GetLevel(instance);
            changeCDPercent += level * changeCDPercentLevel;
            addRage += level * addRageLevel;
            List<MobController> tempTargetList = new List<MobController>();

            switch (targetType)
            {
                case 0:
                    if (targets != null && targets.Count > 0)
                    {
                        tempTargetList.AddRange(targets);
                    }
                 
                    break;
                case 1:
                    tempTargetList.Add(instance.CasterUnit);
                    break;
            }

            for (int i = 0, j = tempTargetList.Count; i < j; i++)
            {
                if (tempTargetList[i] == null)
                {

                    continue;
                }
                // CastAbilityByCDController units fall through this check and are left unchanged.
                CastAbilityByCDController controller = tempTargetList[i] as CastAbilityByCDController;
                if (controller == null)
                {
                    MobController mobController = tempTargetList[i];
                    if (mobController == null)
                    {
                        continue;
                    }
                    int maxRage = mobController.MobModel.GetAttribute(AttributeType.MaxRage);
                    int rage = mobController.MobModel.GetAttribute(AttributeType.Rage);

                    if (addRage != 0)
                    {
                        // The gain is a percent of maximum rage, truncated: max 1000 and addRage
                        // 20 add 200.
                        float ratio2 = maxRage * addRage * 0.01f;
                        rage += (int)ratio2;
                    }
                    if (changeCDPercent != 0)
                    {
                        // No 0.01 factor applies here: changeCDPercent multiplies the per-second
                        // gain directly. RageAddPerTurn 5, TurnPerSeconds 10 and changeCDPercent 3
                        // add (int)150.
                        float ratio = mobController.MobModel.RageAddPerTurn * TurnManager.TurnPerSeconds;
                        ratio *= changeCDPercent;
                        rage += (int)ratio;
                    }

                    // Clamping after both additions lets a negative setting lower rage, but never
                    // below zero.
                    if (rage > maxRage)
                    {
                        rage = maxRage;
                    }
                    if (rage < 0)
                    {
                        rage = 0;
                    }
                    MobAttributeHelper.SetAttributeValue(mobController.MobModel, AttributeType.Rage, rage);
                }
            }

            return new BattleEffectResult();
        }
    }
}
