/*
 * When a ZoneController exists, moves the zone's first unit to (param1, 0, param2). It then stores
 * "param1,param2,param3" in local storage under the gamer ID plus ":1", and posts a NoviceEvent.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceZoneUnitPosition
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            if (ZoneController.Instance != null)
            {
                ZoneController.Instance.ZoneContent.FirstUnit.transform.position = new Vector3(float.Parse(param1), 0, float.Parse(param2));
            }

            // The position is saved even when no ZoneController exists: "10", "20", "0" gives
            // "10,20,0".
            string data = param1 + "," + param2 + "," + param3;
            LocalStorage.Save<string>(LocalStorageType.MapUnitPosition, data, LocalCache.Gamer.GamerID + ":1");

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
