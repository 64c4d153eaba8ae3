/*
 * Destroys the UI notice layer object if one exists, then posts a NoviceEvent through
 * ClientNotifier. All four string parameters are ignored.
 */
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class DeleteNoticeLayer
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            Transform t = UIManager.NoticeLayer;
            if (t != null)
            {
                GameObject.Destroy(t.gameObject);
            }

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
