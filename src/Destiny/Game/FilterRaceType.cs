/*
 * Filters targets by race, using a '|'-separated list of race numbers such as "2|5". With legal 0
 * only the listed races stay, and otherwise the listed races are removed. Null entries are dropped
 * in both modes.
 */
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
    public class FilterRaceType
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			string races = LinqHelper.GetString(methodValues, 0, string.Empty);
			int legal = LinqHelper.GetInt(methodValues, 1, 0);
			List<Race> raceType = new List<Race>();
			string[] array = races.Split(new char[]
			{
				'|'
			});
			int num = array.Length;
			for (int i = 0; i < num; i++)
			{
				// Each piece must be an integer, because int.Parse throws on anything else.
				Race item = (Race)int.Parse(array[i]);
				raceType.Add(item);
			}
			if (legal == 0)
			{
				num = targets.Count;
				// Iterating backwards keeps RemoveAt from skipping entries. Race is read from
				// MobSourceOriginal, not MobModel.
				for (int j = num - 1; j >= 0; j--)
				{
					if (targets[j] != null)
					{
						if (!raceType.Contains(targets[j].MobSourceOriginal.RaceType))
						{
							targets.RemoveAt(j);
						}
					}
					else
					{
						targets.RemoveAt(j);
					}
				}
			}
			else
			{
				num = targets.Count;
				for (int k = num - 1; k >= 0; k--)
				{
					if (targets[k] != null)
					{
						if (raceType.Contains(targets[k].MobSourceOriginal.RaceType))
						{
							targets.RemoveAt(k);
						}
					}
					else
					{
						targets.RemoveAt(k);
					}
				}
			}
			TargetHelper.TargetListFilter(targets);
			TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
			return new BattleEffectResult();
        }
    }
}
