/*
 * Multiplies both MaxHitPoint and HitPoint of every controller under key 0 of DicController by the
 * factor in param1, then posts a NoviceEvent.
 */
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game.Novice
{
    public class NoviceBattleHeroPowerUp
    {
        /// <summary>
        /// 新手引导专用，加强战斗机的最大HP
        /// </summary>
        public static void Execute(string param1, string param2, string param3, string param4)
        {
            float HPpower = float.Parse(param1);
            List<BaseController> c = CollectionHelper.Get<int, List<BaseController>>(UnitContainer.Instance.DicController, 0);
            for (int i = 0; i < c.Count; i++)
            {
                // The int cast truncates each product: with factor 1.5, MaxHitPoint 1001 becomes
                // 1501 (1501.5 truncated). HitPoint is scaled by the same factor on the next line,
                // so the current-to-max ratio stays about the same.
                MobAttributeHelper.SetAttributeValue((c[i] as MobController).MobModel, AttributeType.MaxHitPoint, (int)(MobAttributeHelper.GetAttributeValue((c[i] as MobController).MobModel, AttributeType.MaxHitPoint) * HPpower));
                MobAttributeHelper.SetAttributeValue((c[i] as MobController).MobModel, AttributeType.HitPoint, (int)(MobAttributeHelper.GetAttributeValue((c[i] as MobController).MobModel, AttributeType.HitPoint) * HPpower));
            }


            ClientNotifier.GetInstance().NotifyAll(GameLogType.NoviceEvent, new GameEvent());
        }
    }
}
