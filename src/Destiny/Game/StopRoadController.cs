/*
 * Mob controller for a road-blocking unit: Awake gives it a GUID name, runs base setup and flags
 * BattleCache that a blocker exists, its default animation records the previous state first, and
 * damage numbers always use the enemy style.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class StopRoadController : MobController
    {
        private void Awake()
        {
            this.name = Utils.getGUID();
            this.AwakeInit();
            // This flag is set on creation and is not cleared anywhere in this class.
            BattleCache.GetInstance().HasStopRoad = true;
        }

        protected override void PlayDefaultAnimator()
        {
            if (this.animator != null)
            {
                this.lastState = this.State;
                this.State = MobActionState.Default;
                this.animator.Play(this.DefaultAnimateType);
            }
        }

        /// <summary>
        /// 显示伤害飘字
        /// </summary>
        /// <param name="hp">飘黑字</param>
        /// <param name="isCritical">飘红字</param>
        protected override void ShowHudText(int hp, bool isCritical)
        {
            if (this.roleHpFloatUp != null)
            {
                //敌人都以大数字掉血
                this.roleHpFloatUp.ShowEnemy(hp, isCritical);
            }
        }

        protected override void DispatchDie()
        {
            base.DispatchDie();
        }
    }
}
