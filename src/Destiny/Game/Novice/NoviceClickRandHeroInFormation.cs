/*
 * Finds the first formation-screen hero item whose hero is not in the player's normal formation,
 * tags it with a fresh GUID and hands a click action for that tag to NoviceHelper.Action_Click. If
 * nothing is found, it only notifies NoviceEvent listeners.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 强制点击编队中一个未上阵的武将
    /// </summary>
    public class NoviceClickRandHeroInFormation
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            FormationHeroItem[] items = UnityEngine.Object.FindObjectsOfType<FormationHeroItem>();
            // An empty array, not null, comes back when nothing is found, so that case reaches the
            // heroItem check.
            if (items == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }
            List<int> formationList = FormationHelper.GetFormationHeroList(LocalCache.Gamer, FormationType.Normal);
            // No random choice is made: the first match in the array's order wins, and
            // FindObjectsOfType does not guarantee that order.
            FormationHeroItem heroItem = items.FirstOrDefault(a => a.HeroData != null && !formationList.Contains(a.HeroData.HeroID));
            if (heroItem == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }

            NoviceClickTag tag = heroItem.gameObject.AddComponent<NoviceClickTag>();
            tag.Tag = Guid.NewGuid().ToString();

            NoviceAction act = new NoviceAction();
            act.Type = NoviceActionType.Click;
            act.Param1 = tag.Tag;
            act.Param2 = "0";
            act.Param3 = "0.3";

            NoviceHelper.Action_Click(act);
        }
    }
}
