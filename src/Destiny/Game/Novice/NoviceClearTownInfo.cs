/*
 * Wipes all town-return state in the battle cache: the last town, the return flag, town info and
 * the recorded talk mode, NPC and phase. It then notifies NoviceEvent listeners.
 */
using Destiny.Framework;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 不再从战斗回城
    /// </summary>
    public class NoviceClearTownInfo
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            BattleCache.GetInstance().LastTownID = 0;
            BattleCache.GetInstance().ReturnTown = false;
            BattleCache.GetInstance().TownInfo = null;
            BattleCache.GetInstance().RecordTownData_BattleTalkMode = null;
            BattleCache.GetInstance().RecordTownData_NpcID = 0;
            // The phase ID is reset to -1, while the town and NPC IDs are reset to 0.
            BattleCache.GetInstance().RecordTownData_ItemInterfacePhaseID = -1;

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
