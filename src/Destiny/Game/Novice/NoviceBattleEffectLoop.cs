/*
 * Two guide steps that switch the battle cache's EffectLoop flag: the first turns it on and the
 * second turns it off. Each then notifies NoviceEvent listeners.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice
{
    public class NoviceBattleEffectLoop
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            BattleCache.GetInstance().EffectLoop = true;
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }

    public class NoviceBattleEffectLoopCancel
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            BattleCache.GetInstance().EffectLoop = false;
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
