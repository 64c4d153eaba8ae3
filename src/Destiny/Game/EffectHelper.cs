/*
 * Runs chains of battle effects. The Excute extension walks an effect tree. It copies the effect's
 * values and lets BattleModifierManager rewrite them, then invokes the effect's handler class by
 * reflection through ExcuteEffect. After that it follows the left branch, the right branch or
 * both, and then the next effect, each one level deeper. The dictionary overload picks the effect
 * for a trigger type and limits how often the same status re-triggers. The remaining helpers give
 * the ability level and clone lists.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
	internal static class EffectHelper
	{
		public static bool Excute(this BattleEffect effect, List<MobController> targetList, BattleActionInstance instance, int loop)
		{
			// Depth guard: each recursive call passes loop + 1, so a chain stops at depth 20 and
			// returns false.
			if (loop >= 20)
			{
				return false;
			}
			if (effect == null)
			{
				return false;
			}
			// The values are copied into a new list, so modifiers applied by reference change only
			// this run and not the effect's stored EffectValues list.
			List<string> list = new List<string>();
			int i = 0;
			int count = effect.EffectValues.Count;
			while (i < count)
			{
				list.Add(effect.EffectValues[i]);
				i++;
			}
			// An empty caller list is filled in place from the instance's targets, so later
			// effects in the chain see the same targets. A null list is passed on unchanged.
			if (targetList != null && targetList.Count == 0 && instance.TargetList.Count > 0)
			{
				instance.TargetList.ForEach(delegate(MobController t)
				{
					targetList.Add(t);
				});
			}
			BattleModifierManager.DoModifier(loop, ref list, effect.EffectID);
			BattleEffectResult battleEffectResult = effect.Data.ExcuteEffect(instance, targetList, list);
			// Counts every effect that actually runs, branches and next effects included.
			instance.EffectTriggerTimes++;
			switch (battleEffectResult.ResultMode)
			{
			case BattleEffectResultMode.Left:
				effect.LeftEffect.Excute((battleEffectResult.LeftTargetList != null) ? battleEffectResult.LeftTargetList : targetList, instance, loop + 1);
				break;
			case BattleEffectResultMode.Right:
				effect.RightEffect.Excute((battleEffectResult.RightTargetList != null) ? battleEffectResult.RightTargetList : targetList, instance, loop + 1);
				break;
			case BattleEffectResultMode.Split:
				effect.LeftEffect.Excute((battleEffectResult.LeftTargetList != null) ? battleEffectResult.LeftTargetList : targetList, instance, loop + 1);
				effect.RightEffect.Excute((battleEffectResult.RightTargetList != null) ? battleEffectResult.RightTargetList : targetList, instance, loop + 1);
				break;
			}
			// The method returns true only when this effect ends the chain with NextOrder -1. When
			// a next effect runs, its result is discarded and false is returned.
			if (effect.NextEffect != null)
			{
				effect.NextEffect.Excute(targetList, instance, loop + 1);
			}
			else if (effect.NextOrder == -1)
			{
				return true;
			}
			return false;
		}

		public static BattleEffectResult ExcuteEffect(this EffectSource source, BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			BattleEffectResult result = null;
			// The handler is found as the type named "Destiny.Game." plus MethodName. Its static
			// ApplyBattleEffect is invoked with instance, targets and values in that order.
			MethodInfo method = Type.GetType("Destiny.Game." + source.MethodName).GetMethod("ApplyBattleEffect");
			result = (BattleEffectResult)method.Invoke(null, new object[]
			{
				instance,
				targets,
				methodValues
			});
			return result;
		}

		internal static void Excute(this Dictionary<int, BattleEffect> table, BattleTriggerType type, List<MobController> targetList, BattleActionInstance instance, int loop)
		{
			if (table.ContainsKey((int)type))
			{
				BattleEffect battleEffect = table[(int)type];
				if (instance.Status != null)
				{
					// LoopTriggerTimes is a static counter shared per status ID. The first and
					// second nested triggers of the same status run. The third resets the counter
					// to 0 and is skipped, and a completed run also resets it to 0.
					CollectionHelper.Increase<int>(BattleActionInstance.LoopTriggerTimes, instance.Status.StatusID, 1);
					if (BattleActionInstance.LoopTriggerTimes[instance.Status.StatusID] >= 3)
					{
						BattleActionInstance.LoopTriggerTimes[instance.Status.StatusID] = 0;
						return;
					}
				}
				BattleModifierManager.FilterByTrigger(type);
				battleEffect.Excute(targetList, instance, loop);
				if (instance.Status != null)
				{
					BattleActionInstance.LoopTriggerTimes[instance.Status.StatusID] = 0;
				}
			}
		}

		public static int GetLevel(BattleActionInstance instance)
		{
			int result = 0;
			if (instance.CastAbility != null)
			{
				// Levels are returned counting from zero, so a level 1 ability gives 0. The result
				// is also 0 when there is neither an ability nor a status.
				result = instance.CastAbility.Level - 1;
			}
			else if (instance.Status != null)
			{
				result = instance.Status.Level - 1;
			}
			return result;
		}

		public static List<Step> Clone(this List<Step> stepList, int storyID = 0)
		{
			List<Step> list = new List<Step>();
			int i = 0;
			int count = stepList.Count;
			while (i < count)
			{
				list.Add(stepList[i].Clone(storyID));
				i++;
			}
			return list;
		}

		public static List<BattleEffect> Clone(this List<BattleEffect> effectList)
		{
			List<BattleEffect> list = new List<BattleEffect>();
			int i = 0;
			int count = effectList.Count;
			while (i < count)
			{
				list.Add(effectList[i].Clone());
				i++;
			}
			return list;
		}
	}
}
