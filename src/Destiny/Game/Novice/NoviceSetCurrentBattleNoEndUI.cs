/*
 * Clears the battle cache flag that shows the battle result UI, then notifies NoviceEvent
 * listeners.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 设置当前战斗页面不显示结算
    /// </summary>
    public class NoviceSetCurrentBattleNoEndUI
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            // This step only ever sets the flag to false.
            BattleCache.GetInstance().ShowBattleResultUI = false;
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
