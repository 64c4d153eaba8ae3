/*
 * Broadcasts ClientGameViewInitialize with a single true argument, then sends a plain NoviceEvent.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 开启图片公告
    /// </summary>
    public class OpenImageNotice
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            GameEvent evt = new GameEvent();
            // true is the only argument carried by this event.
            evt.addArgs(true);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.ClientGameViewInitialize, evt);

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
