/*
 * Sets or clears the battle-story pause flag from param1, then notifies NoviceEvent listeners.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 指挥暂停
    /// </summary>
    public class NoviceBattleStoryWaitNovice
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            // Only the exact string "1" pauses; null, empty, "true" or any other value clears the
            // flag.
            NoviceManager.BattleStoryPause = param1 == "1";
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
