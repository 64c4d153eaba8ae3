/*
 * Keeps the topnum targets ranked by current health fraction, lowest first when the second
 * parameter is 0 and highest first otherwise. After filtering and turning the caster, the
 * remaining targets are also recorded in the instance's target history.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
    public class FilterLowestHP
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			int topnum = LinqHelper.GetInt(methodValues, 0, 1);
			bool less = LinqHelper.GetInt(methodValues, 1, 0) == 0;
			if (less)
			{
				// Multiplying by 1f forces float division, so 30 HP out of 120 scores 0.25 rather
				// than 0.
				List<MobController> list = (from a in targets
				orderby a.MobModel.GetAttribute(AttributeType.HitPoint) * 1f / a.MobModel.GetAttribute(AttributeType.MaxHitPoint)
				select a).ToList<MobController>();
				list = list.Take(topnum).ToList<MobController>();
				// Kept units stay in their original list order.
				targets.RemoveAll((MobController a) => !list.Contains(a));
			}
			else
			{
				List<MobController> list = (from a in targets
				orderby a.MobModel.GetAttribute(AttributeType.HitPoint) * 1f / a.MobModel.GetAttribute(AttributeType.MaxHitPoint) descending
				select a).ToList<MobController>();
				list = list.Take(topnum).ToList<MobController>();
				targets.RemoveAll((MobController a) => !list.Contains(a));
			}
			TargetHelper.TargetListFilter(targets);
			TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
			TargetHelper.AddToHistoryTarget(instance, targets);
			return new BattleEffectResult();
        }
    }
}
