/*
 * Sets Rage and MaxRage from param2 and param3 on the first controller under key 0 of
 * DicController whose mobID equals param1, then posts a NoviceEvent. Once parsing succeeds, every
 * path sends that notification.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceBattleHeroRage
    {
        /// <summary>
        /// 新手引导专用，加强战斗机的怒气值
        /// </summary>
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            int mobID = int.Parse(param1);
            int rage = int.Parse(param2);
            int maxrage = int.Parse(param3);

            // With no UnitContainer the step still sends its notification, then returns before
            // touching DicController.
            if (UnitContainer.Instance == null)
            {
                ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
                return;
            }
            MobController c = CollectionHelper.Get<int, List<BaseController>>(UnitContainer.Instance.DicController, 0).Find(a => { return (a as MobController).MobModel.mobID == mobID; }) as MobController;

            // Find returns null when no mob matches, and the attributes are then left unchanged.
            if (c != null)
            {
                MobAttributeHelper.SetAttributeValue(c.MobModel, AttributeType.Rage, rage);
                MobAttributeHelper.SetAttributeValue(c.MobModel, AttributeType.MaxRage, maxrage);
            }

            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }

    }
}
