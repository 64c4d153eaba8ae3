/*
 * Saves an attribute reading of the caster into the status's LastRecordAttribute for later effects
 * to compare against. Mode 0 saves the raw value of the attribute. Mode 1 saves it as a fraction
 * of a second attribute; for example, HP 500 against max HP 1000 records 0.5. Without a status, or
 * with any other mode, nothing is recorded.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class StatusRecordAttribute
    {
        public StatusRecordAttribute()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            int target = LinqHelper.GetInt(methodValues, 0, 0);
            AttributeType attrType = LinqHelper.GetEnum<AttributeType>(methodValues, 1);
            AttributeType perAttrType = LinqHelper.GetEnum<AttributeType>(methodValues, 2);
            if (instance.Status == null)
            {
                return new BattleEffectResult();
            }
            if (target == 0)
            {
                instance.Status.LastRecordAttribute = instance.CasterUnit.MobModel.GetAttribute(attrType);
            }
            else if (target == 1)
            {
                // Multiplying by 1f forces float division, so the ratio is not truncated to an
                // integer.
                float currRecord = instance.CasterUnit.MobModel.GetAttribute(attrType) * 1f
                                  / instance.CasterUnit.MobModel.GetAttribute(perAttrType);
                instance.Status.LastRecordAttribute = currRecord;
            }
            return new BattleEffectResult();
        }
    }
}
