/*
 * Keeps or drops targets by elite type. With legal 0 only units of the given EliteType stay, and
 * with any other value those units are removed. The list is edited in place before the shared
 * filter and facing step.
 */
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
    public class FilterEliteType
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			EliteType eliteType = LinqHelper.GetEnum<EliteType>(methodValues, 0);
			int legal = LinqHelper.GetInt(methodValues, 1, 0);
			if (targets == null)
			{
				return new BattleEffectResult();
			}
			if (legal == 0)
			{
				int count = targets.Count;
				// Walks backwards so RemoveAt never shifts an index that has not been visited yet.
				for (int i = count - 1; i >= 0; i--)
				{
					if (targets[i].MobModel.EliteType != eliteType)
					{
						targets.RemoveAt(i);
					}
				}
			}
			else
			{
				int count = targets.Count;
				for (int j = count - 1; j >= 0; j--)
				{
					if (targets[j].MobModel.EliteType == eliteType)
					{
						targets.RemoveAt(j);
					}
				}
			}
			TargetHelper.TargetListFilter(targets);
			TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
			return new BattleEffectResult();
		}
    }
}
