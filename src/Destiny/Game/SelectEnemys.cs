/*
 * Gathers the units within a radius of a chosen center and replaces the target list with them. The
 * parameters set the range, the camp (2 means the caster alone, 3 means the neutral categories),
 * an optional mobID whitelist, a maximum count, the center, an exclusion mode and boss exclusion.
 * The center can be the caster, the status owner or the first incoming target. The incoming
 * targets serve only as that possible center and as input to TargetHelper.ExcludeTarget.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
    class SelectEnemys
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			float range = LinqHelper.GetFloat(methodValues, 0, 0f);
			int campIndex = LinqHelper.GetInt(methodValues, 1, 1);
			List<int> listInt = LinqHelper.GetListInt(methodValues, 2, ",");
			int maxCount = LinqHelper.GetInt(methodValues, 3, 0);
			int effectCenterIndex = LinqHelper.GetInt(methodValues, 4, 0);
			int excludeIndex = LinqHelper.GetInt(methodValues, 5, 0);
			bool excludeBoss = LinqHelper.GetBool(methodValues, 6, false);
			// Up to two zero IDs are dropped, so a list of one or two zeros counts as empty and
			// the whitelist is skipped.
			listInt.Remove(0);
			listInt.Remove(0);
			if (targets == null)
			{
				targets = new List<MobController>();
			}
			if (campIndex == 2)
			{
				targets.Clear();
				targets.Add(instance.CasterUnit);
				return new BattleEffectResult();
			}
			if (null == instance.CasterUnit)
			{
				targets.Clear();
				return new BattleEffectResult();
			}
			// The range parameter is halved, then grown by RangePercent read as a percent. For
			// example, 10 with a bonus of 20 becomes 5 * 1.2 = 6.
			range *= 0.5f;
			float value = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, instance, null);
			range *= 1f + value * 0.01f;
			List<MobController> targetBySelectTargetCamp;
			if (campIndex == 3)
			{
				List<FacadeCategoryEnum> lstCamp = new List<FacadeCategoryEnum>
				{
					FacadeCategoryEnum.Neutral,
					FacadeCategoryEnum.Neutral3
				};
				targetBySelectTargetCamp = UnitContainer.Instance.GetTargetBySelectTargetCamp(SelectTargerCampEnum.Enemy, lstCamp, lstCamp);
			}
			else
			{
				targetBySelectTargetCamp = UnitContainer.Instance.GetTargetBySelectTargetCamp((SelectTargerCampEnum)campIndex, instance.CasterUnit.listFriendCategory, instance.CasterUnit.listTargetCategory);
				TargetHelper.TargetListFilter(targetBySelectTargetCamp);
			}
			if (null == targetBySelectTargetCamp)
			{
				targets.Clear();
				return new BattleEffectResult();
			}
			// The copy is iterated because entries are removed from the camp list inside the loop.
			List<MobController> campTargetsCopy = new List<MobController>(targetBySelectTargetCamp);
			if (listInt.Count > 0)
			{
				for (int i = 0; i < campTargetsCopy.Count; i++)
				{
					if (!listInt.Contains(campTargetsCopy[i].MobModel.mobID))
					{
						targetBySelectTargetCamp.Remove(campTargetsCopy[i]);
					}
				}
			}
			MobController casterUnit = instance.CasterUnit;
			// Center mode 2 uses the first incoming target, read before targets is cleared below.
			// A null first entry yields no targets.
			if (effectCenterIndex == 2 && targets.Count > 0)
			{
				if (targets[0] == null)
				{
					targets.Clear();
					return new BattleEffectResult();
				}
				casterUnit = targets[0];
			}
			List<MobController> excludes = TargetHelper.ExcludeTarget(instance, targets, excludeIndex);
			targets.Clear();
			// Center mode 1 uses the status owner when the action runs from a status.
			if (effectCenterIndex == 1 && instance.Status != null)
			{
				casterUnit = instance.Status.Owner;
			}
			int count = targetBySelectTargetCamp.Count;
			for (int j = 0; j < count; j++)
			{
				if (targetBySelectTargetCamp[j] != null)
				{
					if (excludeIndex == 0 || !excludes.Contains(targetBySelectTargetCamp[j]))
					{
						if (!excludeBoss || targetBySelectTargetCamp[j].MobModel.EliteType != EliteType.Boss)
						{
							// Local positions are compared, and both radii are subtracted, so a
							// unit qualifies when the gap between the two edges is under range.
							if (TargetHelper.GetDistanceInBoundaryY(casterUnit.transform.localPosition, targetBySelectTargetCamp[j].transform.localPosition) - targetBySelectTargetCamp[j].MobModel.radius - casterUnit.MobModel.radius < range)
							{
								targets.Add(targetBySelectTargetCamp[j]);
								// A positive maxCount stops the search once that many units are found;
								// 0 means no limit.
								if (maxCount > 0 && targets.Count >= maxCount)
								{
									break;
								}
							}
						}
					}
				}
			}
			TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
			return new BattleEffectResult();
		}
    }
}
