/*
 * Removes the loading screen through LoadManager.DestroyLoading, then notifies NoviceEvent
 * listeners.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 强制指引移除Loading
    /// </summary>
    public class NoviceDestroyLoading
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            // The notification follows this call directly.
            LoadManager.DestroyLoading();
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
