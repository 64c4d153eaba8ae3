/*
 * Fires a NoviceTrigger-type trigger on NoviceManager.Controller with param1 as its argument, then
 * notifies NoviceEvent listeners.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 触发指定新手
    /// </summary>
    public class NoviceTriggerNovice
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.NoviceTrigger, param1);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
