/*
 * Has the scene's MSGNotifyListener add one fragment of stone 113 and play its effect, then posts
 * a NoviceEvent. All parameters are ignored.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceNotifyGetNewDestiny
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            MSGNotifyListener m = GameObject.FindObjectOfType<MSGNotifyListener>();
            m.addStone(new StoneFragment() { StoneID = 113, Number = 1 });
            m.showEffectContent();

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
