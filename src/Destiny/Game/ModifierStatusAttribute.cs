/*
 * Registers a BattleModifier of type 2 for the caster's Category, built from seven method values
 * with level scaling. Unlike ModifierEffectValue, it does not assign TriggerType or EffectID.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;

    internal class ModifierStatusAttribute
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var modifierID = LinqHelper.GetInt(methodValues, 0, 0);
            var index = LinqHelper.GetInt(methodValues, 1, 0);
            var valueIndex = LinqHelper.GetInt(methodValues, 2, 0);
            var valueAdd = LinqHelper.GetFloat(methodValues, 3, 0);
            var valuePercent = LinqHelper.GetFloat(methodValues, 4, 0);
            var valueAddPhase = LinqHelper.GetFloat(methodValues, 5, 0);
            var valuePercentPhase = LinqHelper.GetFloat(methodValues, 6, 0);

            // Level scaling is base plus level times phase. For example, valuePercent 20 with
            // valuePercentPhase 5 at level 2 gives 30.
            var level = EffectHelper.GetLevel(instance);
            valueAdd += level * valueAddPhase;
            valuePercent += level * valuePercentPhase;

            var modifier = new BattleModifier();
            // Type is fixed at 2 here, whereas ModifierEffectValue takes it from method value 0.
            modifier.Type = 2;
            modifier.Id = modifierID;
            modifier.Index = index;
            modifier.ValueIndex = valueIndex;
            modifier.ValueAdd = valueAdd;
            modifier.ValuePercent = valuePercent;

            BattleModifierManager.SetBattleModifier(instance.CasterUnit.Category, modifier);

            return new BattleEffectResult();
        }
    }
}
