/*
 * Interrupts whatever each target is casting and passes the interrupting ability's identity along
 * with the stop. Targets that are CastAbilityByCDController go through CheckCanStopSkill and
 * StopCurrentSkill. All other targets are stopped only while IsCastingAbility reports true, with
 * CurrentAction cleared first.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
	class InterruptCasting
	{
		public InterruptCasting()
		{
        }

        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets,
            List<string> methodValues)
        {
            // targets must not be null.
            if(targets.Count==0)
            {
                return new BattleEffectResult();
            }
            // Status takes priority over CastAbility. With neither, the stop is reported with
            // ability id, level and stone id all 0.
            int abilityId = 0;
            int abilityLevel = 0;
            int stoneId = 0;
            if (instance.Status != null)
            {
                abilityId = instance.Status.AbilityID;
                abilityLevel = instance.Status.Level;
                stoneId = instance.Status.StoneID;

            }
            else if (instance.CastAbility != null)
            {
                abilityId = instance.CastAbility.AbilityID;
                abilityLevel = instance.CastAbility.Level;
                stoneId = instance.CastAbility.StoneID;
            }
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i] == null)
                {
                    continue;
                }
                // Both paths also pass the instance's gamer id and mob id along with the stone and
                // ability values.
                CastAbilityByCDController cd = targets[i] as CastAbilityByCDController;
                if (cd == null)
                {
                    MobController target = targets[i];
                    if (target == null)
                    {
                        continue;
                    }
                    if (target.IsCastingAbility())
                    {
                        target.CurrentAction = null;
                        target.StopAbility(stoneId: stoneId,
                            abilityId: abilityId, abilityLevel: abilityLevel, gamerID: instance.GamerID, mobId: instance.MobID);
                    }
                }
                else
                {
                    // A controller that refuses the stop keeps casting, and nothing else is
                    // changed on it.
                    if (cd.CheckCanStopSkill())
                    {
                        cd.StopCurrentSkill(stoneId: stoneId, abilityId: abilityId, abilityLevel: abilityLevel, gamerID: instance.GamerID, mobId: instance.MobID);
                    }
                }
                
            }
            return new BattleEffectResult();
        }
    }
}
