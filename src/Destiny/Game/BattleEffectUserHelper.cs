/*
 * Builds a battle effect lookup table from a flat list. First it links each effect to its next,
 * left and right effects in the same group by matching order numbers. It then indexes the order-1
 * effect of each group by trigger type. Linking changes the effects themselves: it sets
 * NextEffect, LeftEffect and RightEffect on the source and Type on each linked target.
 */
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
    public static class BattleEffectUserHelper
    {
        public static void InitializeBattleEffectList(this IBattleEffectUser user)
        {
            user.BattleEffectList = user.EffectList.Initialize();
        }

        public static Dictionary<BattleTriggerType, BattleEffect> Initialize(this List<BattleEffect> effectList)
        {
            // A null list gives an empty table instead of failing.
            if (effectList == null)
            {
                return new Dictionary<BattleTriggerType, BattleEffect>();
            }

            Dictionary<BattleTriggerType, BattleEffect> table = new Dictionary<BattleTriggerType, BattleEffect>();

            foreach (BattleEffect effect in effectList)
            {
                // Find returns the first effect in the same group with the wanted order. Each
                // effect scans the whole list three times, so the cost grows with the square of
                // the list length.
                BattleEffect nextEffect = effectList.Find(e => e.Group == effect.Group && e.Order == effect.NextOrder);
                if (nextEffect != null)
                {
                    // Type records how the target is entered. If one effect is linked in several
                    // roles, the link processed last in the list sets its final Type.
                    nextEffect.Type = BattleEffectEnterType.Next;
                }
                effect.NextEffect = nextEffect;

                BattleEffect leftEffect = effectList.Find(e => e.Group == effect.Group && e.Order == effect.LeftOrder);
                if (leftEffect != null)
                {
                    leftEffect.Type = BattleEffectEnterType.Left;
                }
                effect.LeftEffect = leftEffect;

                BattleEffect rightEffect = effectList.Find(e => e.Group == effect.Group && e.Order == effect.RightOrder);
                if (rightEffect != null)
                {
                    rightEffect.Type = BattleEffectEnterType.Right;
                }
                effect.RightEffect = rightEffect;
            }

            // Each group becomes a table key by casting its Group value to BattleTriggerType, so
            // group 3 maps to trigger value 3.
            var groups = effectList.GroupBy(g => g.Group);
            foreach (var g in groups)
            {
                BattleEffect effect = g.FirstOrDefault(e => e.Order == 1);
                // A group with no order-1 effect has no entry in the table.
                if (effect != null)
                {
                    table.Add((BattleTriggerType)g.Key, effect);
                }
            }

            return table;
        }
    }
}
