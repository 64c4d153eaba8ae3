/*
 * Walks a mob at the hero anchor's speed toward the top wall, along the x it had at Reset.
 * Whenever the inherited GetAtkTarget leaves a destTarget, it fights instead. Move recomputes
 * actionState from destTarget every turn, so the switch ShowHudText makes on a hit lasts only
 * until the next Move. Collision is turned on only while fighting.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 向上移动攻击控制器
    /// </summary>
    public class MoveUpHitController : MobController
    {
        private int actionState = 0;
        /// <summary>
        /// The lane x captured at Reset. Each walking turn steers back to it after any fighting.
        /// </summary>
        private float firstXpos;

        public MoveUpHitController()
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
            firstXpos = myTransform.position.x;
            ResetDest();
        }

        private void ResetDest()
        {
            destination = myTransform.position;
            destination.x = firstXpos ;
            // The destination is one unit below the farthest wall z.
            destination.z = UnitContainer.Instance.GetMaxWallPosZ() - 1;
            nav.SetVector(destination, false);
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

            if (GameControl.Instance.state != GameState.Story)
            {
                // The mode is decided from destTarget alone each turn; no quiet-turn timeout
                // applies.
                GetAtkTarget();
                if (destTarget == null)
                {
                    actionState = 0;
                }
                else
                {
                    actionState = 1;
                }

                if (actionState == 1)
                {
                    // Colliders are active only in fight mode, so walking passes through other
                    // units.
                    nav.SetNeedCollider(true);
                }
                else
                {
                    nav.SetNeedCollider(false);
                }

                MoveByCurMoveDir();
            }
        }

        protected override void MoveByCurMoveDir()
        {
            if (actionState == 1)
            {
                base.MoveByCurMoveDir();
                return;
            }

            // Walking speed is copied from the hero anchor every walking turn.
            nav.speed = GameControl.Instance.heroAnchor.Speed;
            // Rebuilding the destination each turn undoes any drift from the lane.
            ResetDest();
            nav.DoMove(TurnManager.TIME_PERTURN, true);
            if (nav.isMoving)
            {
                lastState = State;
                State = MobActionState.Walk;
            }
            else
            {
                lastState = State;
                State = MobActionState.Idle;
            }
        }

        protected override void DispatchDie()
        {
            base.DispatchDie();
        }

        protected override void ShowHudText(int hp, bool isCritical)
        {
            roleHpFloatUp.ShowEnemy(hp, isCritical);
            // A negative value while walking switches to fight mode until Move re-evaluates it.
            if (actionState == 0 && hp < 0)
            {
                actionState = 1;
            }
        }
    }
}
