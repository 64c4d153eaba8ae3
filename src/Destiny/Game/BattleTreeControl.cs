/*
 * A battle item that plays its Run clip on each Do turn in which the battle's SpecialRuleCount, as
 * text, equals the first parameter, and that disables its animator once any clip finishes.
 */
using System;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 竹子动作 
    /// </summary>
    public class BattleTreeControl : BattleItemController
    {
        public AnimatorEx animator;

        public BattleTreeControl()
        {

        }

        protected override void AwakeInit()
        {
            base.AwakeInit();
            AddEvent();
        }

        protected override void Do(int turn)
        {
            // The match is by string, so listParams[0] must be the plain decimal count.
            if (BattleCache.GetInstance().SpecialRuleCount.ToString().Equals(listParams[0]))
            {
                //做倒下动作
                animator.Play("Run");
            }
        }
        void AddEvent()
        {
            if (animator != null)
            {
                animator.OnAnimateFinish += DispatchAnimatorFinishEvent;
            }
        }
        protected virtual void DispatchAnimatorFinishEvent(string name)
        {
            animator.enabled = false;
        }
    }
}
