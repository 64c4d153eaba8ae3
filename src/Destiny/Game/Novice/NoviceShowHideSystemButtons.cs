
/*
 * Passes whether param1 is "1" to WindowManager.HideButtonContent, then posts a NoviceEvent.
 */
namespace Destiny.Game.Novice
{
    public class NoviceShowHideSystemButtons
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            //隐藏
            WindowManager.HideButtonContent(param1 == "1");
            //调用通知
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
