/*
 * Shows the NPC bubble on the scene's SystemButtonContent using param1 to param3 and a display
 * time from param4, then posts a NoviceEvent.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceBubbleAlert
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            SystemButtonContent uc = GameObject.FindObjectOfType<SystemButtonContent>();
            // TryParse leaves showTime at 0 when param4 is empty or non-numeric.
            int showTime = 0; int.TryParse(param4, out showTime);
            uc.NPCBubble.Show(param1, param2, param3,showTime);

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
