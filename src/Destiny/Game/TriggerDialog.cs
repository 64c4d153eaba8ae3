/*
 * Reads the camp parameter and returns an empty result without touching the targets or the battle.
 */
using Destiny.Framework;
using System.Collections.Generic;

namespace Destiny.Game
{
	class TriggerDialog
	{
		public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
            int camp = LinqHelper.GetInt(methodValues, 0, 0);
            return new BattleEffectResult();
		}
    }
}
