/*
 * Replaces the target list with up to num units drawn at random without repeats, then turns the
 * caster toward them.
 */
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
	public class FilterRandom
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			int num = LinqHelper.GetInt(methodValues, 0, 1);
			if (targets == null || targets.Count == 0)
			{
				return new BattleEffectResult();
			}
			List<MobController> list = new List<MobController>();
			int index = 0;
			int count = targets.Count;
			// Each pick removes the unit from targets, so no unit is chosen twice. The loop is
			// bounded by the starting count, so a num above it keeps every unit, and a num of 0 or
			// less leaves the list empty.
			for (int i = 0; i < count; i++)
			{
				if (list.Count >= num)
				{
					break;
				}
				index = MathHelper.GetRandom(0, targets.Count - 1);
				list.Add(targets[index]);
				targets.RemoveAt(index);
			}
			targets.Clear();
			list.ForEach(delegate(MobController a)
			{
				targets.Add(a);
			});
			TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
			return new BattleEffectResult();
        }
    }
}
