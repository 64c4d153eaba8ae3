/*
 * Builds a BattleModifier from ten method values, scaled by the effect level, and registers it
 * with BattleModifierManager under the caster's Category. The targets are not touched.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;

    internal class ModifierEffectValue
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var modifierType = LinqHelper.GetInt(methodValues, 0, 0);
            var modifierId = LinqHelper.GetInt(methodValues, 1, 0);
            var triggerType = LinqHelper.GetEnum<BattleTriggerType>(methodValues, 2);
            var index = LinqHelper.GetInt(methodValues, 3, 0);
            var valueIndex = LinqHelper.GetInt(methodValues, 4, 0);
            var valueAdd = LinqHelper.GetFloat(methodValues, 5, 0);
            var valuePercent = LinqHelper.GetFloat(methodValues, 6, 0);
            var valueAddPhase = LinqHelper.GetFloat(methodValues, 7, 0);
            var valuePercentPhase = LinqHelper.GetFloat(methodValues, 8, 0);
            // Method value 9 is parsed as a float and stored unchanged as EffectID.
            var effectID = LinqHelper.GetFloat(methodValues, 9, 0);

            // Level raises both values linearly. For example, valueAdd 5 with valueAddPhase 2 at
            // level 3 gives 11, and valuePercent 10 with valuePercentPhase 1 gives 13.
            var level = EffectHelper.GetLevel(instance);

            valueAdd += level * valueAddPhase;
            valuePercent += level * valuePercentPhase;

            var modifier = new BattleModifier();
            modifier.Type = modifierType;
            modifier.Id = modifierId;
            modifier.TriggerType = triggerType;
            modifier.Index = index;
            modifier.ValueIndex = valueIndex;
            modifier.ValueAdd = valueAdd;
            modifier.ValuePercent = valuePercent;
            modifier.EffectID = effectID;

            // The modifier is keyed only by the caster's Category; the targets list plays no part.
            BattleModifierManager.SetBattleModifier(instance.CasterUnit.Category, modifier);

            return new BattleEffectResult();
        }
    }
}
