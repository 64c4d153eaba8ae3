/*
 * Destroys every active NGUIRoot object in the scene, then notifies NoviceEvent listeners.
 */
using Destiny.Framework;
using System;
using UnityEngine;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 强制指引移除NGUIRoot
    /// </summary>
    public class NoviceBattleRemoveNGUIRoot
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            // FindObjectsOfType returns only active objects, so an inactive root is left alone; an
            // empty array skips the loop.
            NGUIRoot[] roots = UnityEngine.GameObject.FindObjectsOfType<NGUIRoot>();
            foreach (NGUIRoot root in roots)
            {
                // Destroying the root object also removes all of its children.
                UnityEngine.Object.Destroy(root.gameObject);
            }
            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
