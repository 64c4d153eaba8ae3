/*
 * Picks one hero item on the formation screen, adds a tag holding a fresh GUID and passes a click
 * action for that tag to NoviceHelper.Action_Click. If no item fits, it only notifies NoviceEvent
 * listeners. The success path raises no NoviceEvent here.
 */
using Destiny.Framework;
using System;
using System.Linq;
using UnityEngine;
namespace Destiny.Game.Novice
{
    /// <summary>
    /// 强制点击编队中第一个武将
    /// </summary>
    public class NoviceClickHeroInFormation
    {
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            FormationHeroItem[] items = UnityEngine.Object.FindObjectsOfType<FormationHeroItem>();
            // FindObjectsOfType returns an empty array rather than null, so no items leads to a
            // null heroItem below.
            if (items == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }

            FormationHeroItem heroItem = null;
            if (string.IsNullOrEmpty(param1))
            {
                // With no param1, the item with the highest Fighting that is not in formation is
                // chosen. For example, with items at 900 (in formation), 700 and 500, the item at
                // 700 is picked.
                heroItem = items.OrderByDescending(a => a.HeroData != null ? a.HeroData.Fighting : 0).FirstOrDefault(a => a.HeroData != null && !a.IsFormation);
            }
            else
            {
                // param1 is compared as text, so "12" matches HeroID 12 but " 12" does not.
                heroItem = items.FirstOrDefault(a => a.HeroData != null && a.HeroData.HeroID.ToString() == param1);
            }

            if (heroItem == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }

            NoviceClickTag tag = heroItem.gameObject.AddComponent<NoviceClickTag>();
            tag.Tag = Guid.NewGuid().ToString();

            NoviceAction act = new NoviceAction();
            act.Type = NoviceActionType.Click;
            // The GUID string is the only link between the tagged object and this action.
            act.Param1 = tag.Tag;
            act.Param2 = "0";
            act.Param3 = "0.3";

            NoviceHelper.Action_Click(act);
        }
    }
}
