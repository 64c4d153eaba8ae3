/*
 * Queues attribute changes per mob ID and applies them later to the matching mob. AddAttribute
 * ignores new changes once BattleRuleManager.Instance.isWin is non-zero. ChangeAttribute applies
 * every queued value for that mob's model, removes the entry, and kills the mob if its hit points
 * end at or below zero. Clear discards all pending changes.
 */
using System.Collections.Generic;
using Destiny.Core;
using Destiny.Framework;

namespace Destiny.Game
{
    public class BattleAttributeChangeManager
    { 
        static Dictionary<int, List<AttributeValue>> dictMobIDToAttribute = null; 

        public static void AddAttribute(int mobID, AttributeType type, double value)
        {
            if (BattleRuleManager.Instance.isWin != 0)
            {
                return;
            }

            if (dictMobIDToAttribute == null)
            {
                dictMobIDToAttribute = new Dictionary<int, List<AttributeValue>>();
            }

            AttributeValue data = new AttributeValue(type, value, 0, 0);
            // Appends this change to the mob's pending list instead of replacing earlier ones.
            CollectionHelper.Add<int, AttributeValue>(dictMobIDToAttribute, mobID, data, false);
        }

        public static void ChangeAttribute(MobController mob)
        {
            if (dictMobIDToAttribute == null)
            {
                return;
            }

            int mobID = mob.MobModel.mobID;
            if (!dictMobIDToAttribute.ContainsKey(mobID))
            {
                return;
            }
            List<AttributeValue> listValue = dictMobIDToAttribute[mobID];

            if (listValue == null  && listValue.Count == 0)
            {
                dictMobIDToAttribute.Remove(mobID);
                return;
            }

            for (int i = 0, cnt = listValue.Count; i < cnt; i++)
            {
                MobAttributeHelper.AddAttribute(mob.MobModel, listValue[i]);
            }

            // Removing the entry after applying it means each queued change is applied only once.
            listValue.Clear();
            dictMobIDToAttribute.Remove(mobID);
             
            // Hit points are checked after the whole batch, so the mob dies only if the net result
            // leaves it at zero or below.
            int value = mob.MobModel.GetAttribute(AttributeType.HitPoint);
            if (value <= 0)
            {
                mob.Die(true, true);
            }
        }

        public static void Clear()
        {
            if (dictMobIDToAttribute != null)
            {
                dictMobIDToAttribute.Clear();
                dictMobIDToAttribute = null;
            }
        }
    }
}
