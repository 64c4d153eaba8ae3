/*
 * With param3 "1", it finds the SystemLockSource whose Type string equals param1, shows the
 * system-open UI for it with param2, and calls DisplayUnlockGuide(0). Otherwise it deactivates an
 * active SystemOpenContent(Clone) object. Either way a NoviceEvent follows.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game.Novice
{
    /// <summary>
    /// 新手引导专用，显示系统开启 
    /// </summary>
    public class NoviceShowSystemOpen
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {

            if (param3 == "1")
            {
                // Find returns null when no Type matches, and that null is passed to
                // ShowSystemOpen as is.
                var item = SourceCache<SystemLockSource>.GetSourceList().Find(delegate (SystemLockSource a)
                {
                    return param1 == a.Type.EnumToString();
                });


                UIManager.ShowSystemOpen(item, param2);
                SystemLockHelper.DisplayUnlockGuide(0);
            }
            else
            {
                // GameObject.Find only finds active objects, so an already hidden panel is left as
                // it is.
                GameObject go = GameObject.Find("SystemOpenContent(Clone)");
                if (go != null)
                {
                    go.SetActive(false);
                }
            }

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());

        }
    }
}
