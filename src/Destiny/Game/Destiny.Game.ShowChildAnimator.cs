/*
 * Shows or hides the caster's appendix objects through ShowAppendix. Parameter 0 is a flag that
 * defaults to true, so the effect shows them unless it is told otherwise.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object=UnityEngine.Object;
namespace Destiny.Game
{
    internal class ShowChildAnimator
    {
        public ShowChildAnimator()
        {
        }
        public static BattleEffectResult ApplyBattleEffect(BattleActionInstance instance, List<MobController> targets, List<string> methodValues)
        {
            bool bShow = LinqHelper.GetBool(methodValues, 0, true);
            instance.CasterUnit.ShowAppendix(bShow);
            return new BattleEffectResult();
        }
    }
}
