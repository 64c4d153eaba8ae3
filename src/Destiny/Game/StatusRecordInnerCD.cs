/*
 * Stamps the current turn from the core executor onto the triggering status as LastInnerCoolDown.
 * Without a status it does nothing.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    class StatusRecordInnerCD
    { 
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
		{
			if (instance.Status == null)
			{
				return new BattleEffectResult();
			}
			instance.Status.LastInnerCoolDown = GameControl.Instance.CoreExecutor.GetTurn(true);
			return new BattleEffectResult();
        }
    }
}
