/*
 * Locks or unlocks the god detail content from param1 and stores the same state in LocalCache. It
 * then notifies NoviceEvent listeners.
 */
using Destiny.Framework;
using System;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 锁祭祀界面返回按钮
    /// </summary>
    public class NoviceGodDetailLock
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            GodDetailContent godDetail = UnityEngine.Object.FindObjectOfType<GodDetailContent>();
            if (godDetail != null)
            {
                // Only "1" locks; any other value unlocks.
                godDetail.ClientLock(param1 == "1");
            }
            // The state is recorded even when no content is open.
            LocalCache.IsNoviceGodLocked = param1 == "1";
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
