/*
 * Ranks targets by the attribute named in the third parameter, ascending when the second parameter
 * is 0 and descending otherwise. Unlike the other filters here, it neither runs TargetListFilter
 * nor turns the caster.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
	/// <summary>
	/// Keeps keepCount targets ranked by one attribute chosen in the third parameter.
	/// </summary>
	public class FilterTargetAttribute
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			int keepCount = LinqHelper.GetInt(methodValues, 0, 1);
			int sortOrder = LinqHelper.GetInt(methodValues, 1, 0);
			AttributeType type = LinqHelper.GetEnum<AttributeType>(methodValues, 2);
			List<MobController> list = null;
			if (sortOrder == 0)
			{
				list = (from a in targets
				orderby a.MobModel.GetAttribute(type)
				select a).ToList<MobController>();
			}
			else
			{
				list = (from a in targets
				orderby a.MobModel.GetAttribute(type) descending
				select a).ToList<MobController>();
			}
			if (list != null)
			{
				list = list.Take(keepCount).ToList<MobController>();
				// Units outside the top keepCount are removed in place, and the survivors keep
				// their original order rather than the ranked one.
				targets.RemoveAll((MobController a) => !list.Contains(a));
			}
			return new BattleEffectResult();
        }
    }
}
