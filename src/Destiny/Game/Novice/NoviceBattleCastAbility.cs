/*
 * Makes the first controller returned for a mob ID cast an ability, then posts a NoviceEvent.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceBattleCastAbility
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            //Controller
            MobController c = UnitContainer.Instance.GetControllerByMobID(int.Parse(param1)) [0];
            // param2 is parsed to an int and param3 is passed as a string. A non-numeric param1 or
            // param2 throws FormatException before any notification is sent.
            c.CastAbilityInPosition(int.Parse(param2), null, param3);
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
