/*
 * Adds parameter 0 to the Counter of the status that triggered the effect. A negative value lowers
 * the counter, and nothing happens without a status.
 */
using Destiny.Framework;
using System.Collections.Generic;
namespace Destiny.Game
{
    internal class StatusCounter
    {
        public StatusCounter()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int counter = LinqHelper.GetInt(methodValues, 0, 0);
            if (instance.Status == null)
            {
                return new BattleEffectResult();
            }
            instance.Status.Counter += counter;
            return new BattleEffectResult();
        }
    }
}
