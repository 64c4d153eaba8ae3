/*
 * Narrows the target list to the topnum units ranked by their stronger attack stat, where each
 * unit scores the larger of PhysicalAttack and SpellAttack. The list is changed in place, then
 * TargetHelper filters it and turns the caster toward the units that are left.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
	public class FilterAttack
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			int topnum = LinqHelper.GetInt(methodValues, 0, 1);
			bool highest = LinqHelper.GetBool(methodValues, 1, false);
			if (!highest)
			{
				// Ascending order keeps the weakest units first. For example, a unit with
				// PhysicalAttack 30 and SpellAttack 50 scores 50.
				List<MobController> list = (from a in targets
				orderby (a.MobModel.GetAttribute(AttributeType.PhysicalAttack) <= a.MobModel.GetAttribute(AttributeType.SpellAttack)) ? a.MobModel.GetAttribute(AttributeType.SpellAttack) : a.MobModel.GetAttribute(AttributeType.PhysicalAttack) select a).ToList<MobController>();
				list = list.Take(topnum).ToList<MobController>();
				// Survivors keep their original order in targets, not the ranked order.
				targets.RemoveAll((MobController a) => !list.Contains(a));
			}
			else
			{
				List<MobController> list = (from a in targets
				orderby (a.MobModel.GetAttribute(AttributeType.PhysicalAttack) <= a.MobModel.GetAttribute(AttributeType.SpellAttack)) ? a.MobModel.GetAttribute(AttributeType.SpellAttack) : a.MobModel.GetAttribute(AttributeType.PhysicalAttack) descending
				select a).ToList<MobController>();
				list = list.Take(topnum).ToList<MobController>();
				targets.RemoveAll((MobController a) => !list.Contains(a));
			}
			TargetHelper.TargetListFilter(targets);
			TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
			return new BattleEffectResult();
        }
    }
}
