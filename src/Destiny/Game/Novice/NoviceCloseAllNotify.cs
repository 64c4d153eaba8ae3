/*
 * Calls Notify.Close to dismiss notices, then notifies NoviceEvent listeners.
 */
using Destiny.Framework;
using UnityEngine;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 关闭所有提示
    /// </summary>
    public class NoviceCloseAllNotify
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            // The step always ends with the NoviceEvent notification, whatever Close does.
            Notify.Close();
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
