/*
 * Picks and tracks battle targets. The filter methods prune lists in place and walk backwards, so
 * a removal never shifts items not yet visited. They drop nulls, dead or destroyed mobs, mobs
 * without a shown HP slider, and several helper controller types. ExcludeTarget and
 * AddToHistoryTarget read and record the targets already hit by the current status, or by the cast
 * ability when there is no status. The remaining helpers count mobs by ID, turn the caster toward
 * a target and measure positions on a flat plane.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
	public static class TargetHelper
	{
		public static void TargetListFilter(this List<MobController> targets)
		{
			for (int i = targets.Count - 1; i >= 0; i--)
			{
				if (targets[i] == null)
				{
					targets.RemoveAt(i);
				}
				else if (targets[i].State == MobActionState.Die || targets[i].State == MobActionState.Destroy || !targets[i].NeedShowHpSlider() || targets[i].bNull || (targets[i] as SkillRangeControl) != null || (targets[i] as LineDirectionControl) != null || (targets[i] as DestinyUnitController) != null || (targets[i] as StopRoadController) != null)
				{
					targets.RemoveAt(i);
				}
			}
		}

		public static void TargetListFilterForBaseController(this List<BaseController> targets)
		{
			for (int i = targets.Count - 1; i >= 0; i--)
			{
				if (targets[i] == null)
				{
					targets.RemoveAt(i);
				}
				else
				{
					// Entries that are not MobController are removed. Unlike TargetListFilter,
					// this check does not remove StopRoadController.
					MobController c = targets[i] as MobController;
					if (c == null)
					{
						targets.RemoveAt(i);
					}
					else
					{
						if (c.State == MobActionState.Die || c.State == MobActionState.Destroy || !c.NeedShowHpSlider() || c.bNull || (c as SkillRangeControl) != null || (c as LineDirectionControl) != null || (c as DestinyUnitController) != null)
						{
							targets.RemoveAt(i);
						}
					}
				}
			}
		}

		public static bool CheckIsTarget(this MobController mob)
		{
			// Uses the same rule as TargetListFilter for a single mob, and true means the mob may
			// be targeted.
			return !(mob.State == MobActionState.Die || mob.State == MobActionState.Destroy || !mob.NeedShowHpSlider() || mob.bNull || (mob as SkillRangeControl) != null || (mob as LineDirectionControl) != null || (mob as DestinyUnitController) != null || (mob as StopRoadController) != null);
		}

		/// <summary>
		/// With exclude 1 it returns a new list of the given targets, or of the instance's targets
		/// when the given list is empty. With exclude 2 it returns the history list itself, not a
		/// copy, from the status, or from the cast ability when there is no status. Any other
		/// value, or an empty source, gives an empty list.
		/// </summary>
		public static List<MobController> ExcludeTarget(BattleActionInstance instance, List<MobController> targets, int exclude)
		{
			List<MobController> list = new List<MobController>();
			if (exclude == 1)
			{
				if (targets.Count > 0)
				{
					list.AddRange(targets);
				}
				else if (instance.TargetList.Count > 0)
				{
					list.AddRange(instance.TargetList);
				}
				else
				{
					return list;
				}
			}
			else if (exclude == 2)
			{
				if (instance.Status != null)
				{
					if (instance.Status.HistoryTargets == null || instance.Status.HistoryTargets.Count == 0)
					{
						return list;
					}
				}
				if (instance.Status == null)
				{
					if (instance.CastAbility.HistoryTargets == null || instance.CastAbility.HistoryTargets.Count == 0)
					{
						return list;
					}
					list = instance.CastAbility.HistoryTargets;
				}
				else
				{
					list = instance.Status.HistoryTargets;
				}
			}
			return list;
		}

		public static void AddToHistoryTarget(BattleActionInstance instance, List<MobController> targets)
		{
			if (targets == null || targets.Count == 0)
			{
				return;
			}
			// Each non-null target is added once to the status history, or to the cast ability's
			// history when there is no status, and the list is created on first use.
			int count = targets.Count;
			for (int i = 0; i < count; i++)
			{
				if (!(targets[i] == null))
				{
					if (instance.Status != null)
					{
						if (instance.Status.HistoryTargets == null)
						{
							instance.Status.HistoryTargets = new List<MobController>();
							instance.Status.HistoryTargets.Add(targets[i]);
						}
						else if (!instance.Status.HistoryTargets.Contains(targets[i]))
						{
							instance.Status.HistoryTargets.Add(targets[i]);
						}
					}
					else if (instance.CastAbility.HistoryTargets == null)
					{
						instance.CastAbility.HistoryTargets = new List<MobController>();
						instance.CastAbility.HistoryTargets.Add(targets[i]);
					}
					else if (!instance.CastAbility.HistoryTargets.Contains(targets[i]))
					{
						instance.CastAbility.HistoryTargets.Add(targets[i]);
					}
				}
			}
		}

		public static int GetAmountByMobID(int mobID, int category, MobController caster)
		{
			int result = 0;
			List<MobController> controllerByMobID = UnitContainer.Instance.GetControllerByMobID(mobID);
			if (controllerByMobID == null)
			{
				return result;
			}
			// Mobs whose category is in the caster's target categories are dropped when category
			// is 0, and those in its friend categories when category is 1. Any other value counts
			// all of them. The removals change the list that UnitContainer returned.
			for (int i = controllerByMobID.Count - 1; i >= 0; i--)
			{
				if (category == 0 && caster.listTargetCategory.Contains(controllerByMobID[i].Category))
				{
					controllerByMobID.RemoveAt(i);
				}
				else if (category == 1 && caster.listFriendCategory.Contains(controllerByMobID[i].Category))
				{
					controllerByMobID.RemoveAt(i);
				}
			}
			result = controllerByMobID.Count;
			return result;
		}

		public static void TurnToTarget(this MobController mob, BattleActionInstance instance, List<MobController> targets)
		{
			// Turns only for actions without a status or with a LastDebuff or LastBuff status. The
			// first target must be neither the caster nor in a friend category, and the caster
			// faces along the vector from itself to that target.
			if ((instance.Status == null || instance.Status.Data.Type == BattleStatusType.LastDebuff || instance.Status.Data.Type == BattleStatusType.LastBuff) && targets != null && targets.Count > 0 && targets[0] != null && instance.CasterUnit != null && targets[0] != instance.CasterUnit && !instance.CasterUnit.listFriendCategory.Contains(targets[0].Category))
			{
				instance.CasterUnit.TurnImmediately(targets[0].transform.position - instance.CasterUnit.transform.position);
			}
		}

		public static float GetDistanceInBoundaryY(Vector3 srcPos, Vector3 desPos)
		{
			// Both points are set to the same fixed height, so the distance is measured on the
			// horizontal plane only.
			srcPos.y = 0.08332156f;
			desPos.y = 0.08332156f;
			return Vector3.Distance(srcPos, desPos);
		}

		public static float GetAngleInBoundaryY(Vector3 srcPos, Vector3 desPos)
		{
			// Vector3.Angle is taken between the two flattened positions as directions from the
			// world origin, not between the points as seen from each other.
			srcPos.y = 0.08332156f;
			desPos.y = 0.08332156f;
			return Vector3.Angle(srcPos, desPos);
		}
	}
}
