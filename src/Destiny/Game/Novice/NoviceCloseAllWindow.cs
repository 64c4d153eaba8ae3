
/*
 * Closes all windows through WindowManager.CloseAllWindow(true), ignoring every parameter, then
 * posts a NoviceEvent.
 */
namespace Destiny.Game.Novice
{
    public class NoviceCloseAllWindow
    {
        /// <summary>
        /// 强行隐藏所有界面
        /// </summary>
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            WindowManager.CloseAllWindow(true);

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
