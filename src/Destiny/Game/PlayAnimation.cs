/*
 * Plays a special animation on every non-null target. The name, loop flag and MobActionState come
 * from parameters 0, 1 and 2, defaulting to an empty name, looping, and state value 10.
 */
using System.Collections.Generic;
using System.Text;
using Destiny.Framework;

namespace Destiny.Game
{
    class PlayAnimation
    {
        public PlayAnimation()
        {
        }

        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            string animationName = LinqHelper.GetString(methodValues, 0, string.Empty);
            bool isLoop = LinqHelper.GetBool(methodValues, 1, true);
            MobActionState state = (MobActionState)LinqHelper.GetInt(methodValues, 2, 10);
            for (int i = 0; i < targets.Count; i++)
            {
                if (null == targets[i])
                {
                    continue;
                }
                targets[i].PlaySpecialAnimation(animationName, isLoop, state);
            }
            return new BattleEffectResult();
        }
    }
}
