/*
 * Selects units inside a circle placed ahead of or behind the caster along the world z axis. Camp
 * 2 short-circuits to the status owner or, without a status, the caster itself. Other camps are
 * searched for units whose edge gap to the shifted center is under half the radius parameter.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
	class SelectFrontTarget
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			bool reverse = LinqHelper.GetBool( methodValues, 0, false);
			float distance = LinqHelper.GetFloat(methodValues, 1, 0f);
			float radius = LinqHelper.GetFloat(methodValues, 2, 0f);
			int campType = LinqHelper.GetInt(methodValues, 3, 1);
			if (campType == 2)
			{
				targets.Clear();
				if (instance.Status != null)
				{
					targets.Add(instance.Status.Owner);
				}
				else
				{
					targets.Add(instance.CasterUnit);
				}
				return new BattleEffectResult();
			}
			radius *= 0.5f;
			List<MobController> targetBySelectTargetCamp = UnitContainer.Instance.GetTargetBySelectTargetCamp((SelectTargerCampEnum)campType, instance.CasterUnit.listFriendCategory, instance.CasterUnit.listTargetCategory);
			TargetHelper.TargetListFilter(targetBySelectTargetCamp);
			targets.Clear();
			float value = DestinyAbilityEnhanceManager.GetValue(DestinyEnhanceType.RangePercent, instance, null);
			// The offset is grown by RangePercent read as a percent, so 4 with a bonus of 50
			// becomes 6.
			distance *= (1f + value * 0.01f);
			Vector3 v = new Vector3(0f, 0f, 0f);
			if (!reverse)
			{
				Vector3 forward = instance.CasterUnit.transform.forward;
				// Only the sign of forward.z matters, so the circle moves straight along z even
				// when the caster faces sideways, and reverse flips the side.
				if (forward.z > 0f)
				{
					v.z = distance;
				}
				else
				{
					v.z = -distance;
				}
			}
			else
			{
				if (instance.CasterUnit.transform.forward.z > 0f)
				{
					v.z = -distance;
				}
				else
				{
					v.z = distance;
				}
			}
			int count = targetBySelectTargetCamp.Count;
			for (int i = 0; i < count; i++)
			{
				// For example, a caster at z 0 facing +z with an offset of 6 gives a center at z
				// 6.
				if (TargetHelper.GetDistanceInBoundaryY(instance.CasterUnit.transform.localPosition + v, targetBySelectTargetCamp[i].transform.localPosition) - targetBySelectTargetCamp[i].MobModel.radius - instance.CasterUnit.MobModel.radius < radius)
				{
					targets.Add(targetBySelectTargetCamp[i]);
				}
			}
			TargetHelper.TargetListFilter(targets);
			TargetHelper.TurnToTarget(instance.CasterUnit, instance, targets);
			return new BattleEffectResult();
        }
    }
}
