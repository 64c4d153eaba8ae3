/*
 * A MobController variant that names itself with a GUID on Awake and guards its default animation
 * and float text against a missing animator or HUD; everything else is inherited from
 * MobController.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
	public class DoNothingController : MobController
	{
        private void Awake()
        {
            this.name = Utils.getGUID();
            this.AwakeInit();
        }

        protected override void PlayDefaultAnimator()
        {
            // Without an animator, the state is left unchanged.
            if (animator != null)
            {
                lastState = State;
                State = MobActionState.Default;
                animator.Play(DefaultAnimateType);
            }
        }

        /// <summary> 显示怪物冒血
        /// </summary>
        /// <param name="hp"></param>
        protected override void ShowHudText(int hp, bool isCritical)
        {
            if (roleHpFloatUp != null)
            {
                roleHpFloatUp.ShowEnemy(hp, isCritical);
            }
        }

        protected override void DispatchDie()
        {
            base.DispatchDie();
        }
    }
}
