/*
 * Reads the AbsorbDamage attribute from the status owner, or from the caster when the action has
 * no status. It returns a result with ResultMode Left when that value is zero or negative, and a
 * default result otherwise.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;

    internal class AbsorbDamage
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            MobController status;

            if (instance.Status != null)
            {
                status = instance.Status.Owner;
            }
            else
            {
                status = instance.CasterUnit;
            }

            var card = MobAttributeHelper.GetAttributeValue(status.MobModel, AttributeType.AbsorbDamage);
            if (card <= 0)
            {
                return new BattleEffectResult()
                {
                    ResultMode = BattleEffectResultMode.Left
                };
            }

            return new BattleEffectResult();
        }
    }
}
