/*
 * Kills the current targets at the end of the frame instead of immediately.
 */
using Destiny.Framework;
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
    class UnitDie
    {
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			bool needEffect = LinqHelper.GetBool(methodValues, 0, false);
			bool onlySummon = LinqHelper.GetBool(methodValues, 1, false);
			int maxDieCount = LinqHelper.GetInt(methodValues, 2, 0);
			bool dropItem = LinqHelper.GetBool(methodValues, 3, false);
			// The copy keeps the deferred action working on this call's targets, even if the
			// shared list changes before the action runs.
			List<MobController> tar = targets.ToList<MobController>();
			GameControl.Instance.CoreExecutor.FrameEndActions.Add(delegate
			{
				int dieCount = 0;
				for (int i = 0; i < tar.Count; i++)
				{
					// A maxDieCount of 0 means no limit, and units skipped by the summon filter do
					// not count toward it.
					if (tar[i] != null && (dieCount < maxDieCount || maxDieCount == 0) && ((onlySummon && tar[i].IsSummon) || !onlySummon))
					{
						tar[i].Die(needEffect, dropItem);
						dieCount++;
					}
				}
			});
			return new BattleEffectResult();
        }
    }
}
