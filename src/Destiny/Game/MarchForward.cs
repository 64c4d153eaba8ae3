/*
 * Gives the caster a march-forward destination just short of the first target, set back by the sum
 * of both units' radii along the line between them, and returns Left. With no targets it returns
 * Right and changes nothing.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;

    internal class MarchForward
    {
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            var moveSpeed = LinqHelper.GetFloat(methodValues, 0, 20);
            var result = new BattleEffectResult();
            result.ResultMode = BattleEffectResultMode.Right;

            if (targets == null)
            {
                return result;
            }

            if (targets.Count == 0)
            {
                return result;
            }

            var dist = (targets[0].transform.position - instance.CasterUnit.transform.position).normalized;
            var radius = instance.CasterUnit.MobModel.radius + targets[0].MobModel.radius;

            if (radius > 0f)
            {
                instance.CasterUnit.MarchForwardSpeed = moveSpeed;
                // For example, a caster at (0,0,0), a target at (10,0,0) and radii 1 and 2 give
                // (7,0,0) before y is set to a fixed value. If the radii sum to zero or less, no
                // move is set but Left is still returned.
                instance.CasterUnit.MarchForwardDest = targets[0].transform.position - dist * radius;
                instance.CasterUnit.MarchForwardDest.y = 8.332156E-02f;
            }

            result.ResultMode = BattleEffectResultMode.Left;
            return result;
        }
    }
}
