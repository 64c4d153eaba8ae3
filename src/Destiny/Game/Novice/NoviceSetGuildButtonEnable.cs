/*
 * Removes the grey state from the bottom bar's guild button, enables it and refreshes its point
 * display, but only when the bar exists. NoviceEvent listeners are notified in both cases.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 设置公会按钮启用
    /// </summary>
    public class NoviceSetGuildButtonEnable
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            if (WindowManager.BottomButtonContent != null)
            {
                // The GrayPower and ButtonBase components must be on the button object, because
                // the GetComponent results are used directly.
                WindowManager.BottomButtonContent.BtnGuild.gameObject.GetComponent<GrayPower>().IsGray = false;
                WindowManager.BottomButtonContent.BtnGuild.SetButtonEnable(true, true, false);
                WindowManager.BottomButtonContent.BtnGuild.gameObject.GetComponent<ButtonBase>().RefreshPoint(true, false);
            }
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
