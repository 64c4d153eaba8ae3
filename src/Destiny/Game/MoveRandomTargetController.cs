/*
 * Sends a unit toward a randomly chosen live unit from listTargetCategory and removes it on
 * arrival. The target is kept across turns and re-picked only after it dies or is cleared by
 * Reset. Each turn the unit re-aims at the target's current position. It dies when its centre
 * comes within its own radius of the target, when navigation stops, or when there are no
 * candidates.
 */
using Destiny.Framework;

using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 随机位移目标控制器
    /// </summary>
    public class MoveRandomTargetController : DoNothingController
    {
        /// <summary>
        /// The current chase target. It persists between Move calls.
        /// </summary>
        private MobController destMob;
		
        public MoveRandomTargetController()
        {
        }

        private void Awake()
        {
            name = Utils.getGUID();
            AwakeInit();
        }

        public override void Reset()
        {
            base.Reset();
            // Clearing it forces Reset to choose a fresh random target.
            destMob = null;
            GetTarget();
        }

        private void GetTarget()
        {
            if (destMob != null && (destMob.State == MobActionState.Die || destMob.State == MobActionState.Destroy))
            {
                destMob = null;
            }
            if (destMob == null)
            {
                // Runs once on Reset and again each Move until a live target is held; a dead
                // target is cleared above.
                var controllers = UnitContainer.Instance.GetControllerFromCategorys(listTargetCategory, false, false);
                if (controllers != null && controllers.Count > 0)
                {
                    // The bounds passed are the first and last valid index.
                    var targetIndex = MathHelper.GetRandom(0, controllers.Count - 1);
                    // A null slot leaves destMob null, so the next Move tries again. The cast also
                    // yields null for non-MobController entries.
                    if (controllers[targetIndex] != null)
                    {
                        destMob = controllers[targetIndex] as MobController;
                    }
                }
                else
                {
                    // A null or empty candidate list removes this unit immediately, even when
                    // called from Reset.
                    Die();
                }
            }
        }

        protected override void Move()
        {
            base.Move();

            if (State == MobActionState.Die || State == MobActionState.Destroy || State == MobActionState.CastSkill)
            {
                return;
            }

            if (State == MobActionState.SpecialAnimate)
            {
                return;
            }

            if (hasStoryWhenDead)
            {
                return;
            }

            if (GameControl.Instance.state == GameState.Story)
            {
                return;
            }

            GetTarget();
            // The guard is needed because MoveByCurMoveDir dereferences destMob.
            if (destMob != null)
            {
                MoveByCurMoveDir();
            }
        }

        protected override void MoveByCurMoveDir()
        {
            nav.Pause();
            // Pausing and re-setting the vector every turn makes the path follow a moving target.
            nav.SetVector(destMob.transform.position, false, true);
            nav.DoMove(TurnManager.TIME_PERTURN, true);
            
            if (nav.isMoving)
            {
                lastState = State;
                State = MobActionState.Walk;

                var d = TargetHelper.GetDistanceInBoundaryY(myTransform.position, destMob.transform.position);
                // Only this unit's radius is compared, not the target's.
                if (d < MobModel.radius)
                {

                    Die();
                }
            }
            else
            {
                lastState = State;
                State = MobActionState.Idle;

                // Stopping, whether arrived or blocked, also ends the unit.
                Die();
            }
        }
    }
}
