/*
 * Destroys the bottom button bar held by WindowManager, if there is one, and notifies NoviceEvent
 * listeners in both cases.
 */
using Destiny.Framework;
using System;
using UnityEngine;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 强制指引移除底部按钮
    /// </summary>
    public class NoviceBattleRemoveBottomUI
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            if (WindowManager.BottomButtonContent != null)
            {
                // Unity destroys the object at the end of the current frame, so this reference is
                // still non-null until then.
                UnityEngine.Object.Destroy(WindowManager.BottomButtonContent.gameObject);
            }
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
