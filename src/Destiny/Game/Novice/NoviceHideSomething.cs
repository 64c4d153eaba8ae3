/*
 * Removes one kind of guide overlay, chosen by the keyword in param1: the NoviceTalk object, the
 * NoviceCover1 mask, the tracked selection borders, or the active NoviceBubble objects. Any other
 * keyword changes nothing, and a NoviceEvent is posted in every case.
 */
using System.Linq;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceHideSomething
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            if (param1 == "talk")
            {
                NoviceTalk talk = GameObject.FindObjectOfType<NoviceTalk>();
                if (talk != null)
                {
                    GameObject.Destroy(talk.gameObject);
                }
            }
            else if (param1 == "maskui")
            {
                NoviceCover1 c = GameObject.FindObjectOfType<NoviceCover1>();
                if (c != null)
                {
                    GameObject.Destroy(c.gameObject);
                }
            }
            else if (param1 == "selectborder")
            {
                // This matches NoviceSelectBorder's "hide" mode: null entries are skipped, and the
                // shared list is emptied afterwards so no destroyed references remain in it.
                NoviceSelectBorder.BorderList.ForEach(a =>
                {
                    if (a != null) { GameObject.Destroy(a); }
                });
                NoviceSelectBorder.BorderList.Clear();
            }
            else if (param1 == "towerbubble")
            {
                // Bubbles are deactivated rather than destroyed. FindObjectsOfType returns only
                // active objects, so each call hides the ones currently shown.
                var aobjs = GameObject.FindObjectsOfType<NoviceBubble>().ToList();
                aobjs.ForEach(a =>
                {
                    a.gameObject.SetActive(false);
                });
            }

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }

    }
}
