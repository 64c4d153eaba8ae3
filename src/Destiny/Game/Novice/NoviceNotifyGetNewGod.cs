/*
 * Has the scene's MSGNotifyListener unlock the PetSource with ID 1 and play its effect, then posts
 * a NoviceEvent. All parameters are ignored.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceNotifyGetNewGod
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            MSGNotifyListener m = GameObject.FindObjectOfType<MSGNotifyListener>();
            m.unlockGod(SourceCache<PetSource>.GetSource(1));
            m.showEffectContent();

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
