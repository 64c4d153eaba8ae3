/*
 * Picks friendly heroes whose role digit appears in roleIndex, a string such as "12". An Attack
 * hero matches on "1" and a Defence hero on "2", and either match adds that hero and stops the
 * search. Any other hero matches on its one-based list position, so the third entry matches on
 * "3".
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;

namespace Destiny.Game
{
    class SelectHeroRole
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			string roleIndex = LinqHelper.GetString(methodValues, 0, "1");
			targets.Clear();
			List<BaseController> lstItems = UnitContainer.Instance.GetControllerFromCategorys(instance.CasterUnit.listFriendCategory, false);
			int count = lstItems.Count;
			for (int i = 0; i < count; i++)
			{
				if (lstItems[i] == null)
				{
					continue;
				}
				MobController mobController = lstItems[i] as MobController;
				if (mobController == null)
				{
					continue;
				}
				string spliteRoleIndex = (i + 1).ToString();
				if (mobController.HeroRole == BattleHeroRole.Attack)
				{
					spliteRoleIndex = "1";
					// IndexOf is a substring test, so a two-digit position such as "12" matches
					// only if roleIndex contains that pair.
					if (roleIndex.IndexOf(spliteRoleIndex) >= 0)
					{
						targets.Add(mobController);
						break;
					}
				}
				else if (mobController.HeroRole == BattleHeroRole.Defence)
				{
					spliteRoleIndex = "2";
					if (roleIndex.IndexOf(spliteRoleIndex) >= 0)
					{
						targets.Add(mobController);
						break;
					}
				}
				if (roleIndex.IndexOf(spliteRoleIndex) >= 0)
				{
					targets.Add(mobController);
				}
			}
			TargetHelper.TargetListFilter(targets);
			TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
			return new BattleEffectResult();
        }
    }
}
