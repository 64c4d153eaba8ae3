
/*
 * Calls LoadManager.LoadZoneMap(0, false), then posts a NoviceEvent as soon as that call returns.
 */
namespace Destiny.Game.Novice
{
    public class NoviceSwitchToZone
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            LoadManager.LoadZoneMap(0, false);

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
