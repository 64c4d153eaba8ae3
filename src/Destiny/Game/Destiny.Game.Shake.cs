/*
 * Shakes the battle camera. The parameters are the amplitude (default 0.2), the duration (default
 * 0.5) and the number of shakes (default 5). The second argument to CameraShake is always 0.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;
namespace Destiny.Game
{
    internal class Shake
    {
        public Shake()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            float shakeRange = LinqHelper.GetFloat(methodValues, 0, 0.2f);
            float duration = LinqHelper.GetFloat(methodValues, 1, 0.5f);
            int times = LinqHelper.GetInt(methodValues, 2, 5);
            GameControl.Instance.CameraShake(duration, 0, shakeRange, times);
            return new BattleEffectResult();
        }
    }
}
