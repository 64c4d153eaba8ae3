/*
 * Queues an attribute change for summoned units in BattleCache.ListSummonUnitAttrChange, creating
 * the list on first use. The percent and flat amounts grow with the effect level. For example, at
 * level 3 with a base of 2%, +0.5% per level, a flat 10 and +5 per level, the change is 3.5% plus
 * 25.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class SummonAttr
    {
        public SummonAttr()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            AttributeType eAttrType = LinqHelper.GetEnum<AttributeType>(methodValues, 0);
            float perValue = LinqHelper.GetFloat(methodValues, 1, 0f);
            int value = LinqHelper.GetInt(methodValues, 2, 0);
            float perLvRate = LinqHelper.GetFloat(methodValues, 3, 0f);
            int perLvVal = LinqHelper.GetInt(methodValues, 4, 0);
            int lv = EffectHelper.GetLevel(instance);
            perValue += lv * perLvRate;
            value += lv * perLvVal;
            if (BattleCache.GetInstance().ListSummonUnitAttrChange == null)
            {
                BattleCache.GetInstance().ListSummonUnitAttrChange = new List<AttributeValue>();
            }
            AttributeValue attr = new AttributeValue(eAttrType, value, (double)perValue);
            BattleCache.GetInstance().ListSummonUnitAttrChange.Add(attr);
            return new BattleEffectResult();
        }
    }
}
