/*
 * Turns on the group board of the formation window when one is found, then notifies NoviceEvent
 * listeners either way.
 */
using Destiny.Framework;
using System;
namespace Destiny.Game.Novice
{
    public class NoviceEnableFormationZuhe
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            // FindObjectOfType sees only active objects, so an inactive window counts as absent.
            FormationWindow formationWindow = UnityEngine.Object.FindObjectOfType<FormationWindow>();
            if (formationWindow != null)
            {
                formationWindow.GroupBoard.SetEnabled(true);
            }
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
