/*
 * Moves a mob along z toward the bottom wall, holding whatever x it currently has, and makes it
 * fight back when hit. actionState selects between the straight walk and the inherited attack
 * movement. A negative hp display resets the noBeHurtTurn counter, and 30 quiet Move calls, or no
 * target found, return it to walking. MoveUpController reuses this class and only changes the
 * destination.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 向下移动攻击控制器
    /// </summary>
    public class MoveDownHitController : MobController
    {
        /// <summary>
        /// Quiet-turn limit before the mob leaves fight mode.
        /// </summary>
        const int changeStateTurn = 30;

        /// <summary>
        /// 0 means walking the lane, 1 means chasing or attacking via the base class.
        /// </summary>
        private int actionState = 0;
        /// <summary>
        /// Its z is fixed in Reset and its x is refreshed each walking turn. Subclasses overwrite
        /// it after base.Reset.
        /// </summary>
        protected Vector3 _Destination;

        private int noBeHurtTurn = 0;
        public bool canHit = false;
		
        public MoveDownHitController()
        {
        }

        private void Awake()
        {
            // The GUID becomes the unit's name, which the taunt checks use as its id.
            name = Utils.getGUID();
            AwakeInit();
            canHit = true;
        }

        public override void Reset()
        {
            base.Reset();
            _Destination = myTransform.position;
            // The target is one unit beyond the bottom wall along z.
            _Destination.z = UnitContainer.Instance.transWallBottom.position.z + 1;
            nav.SetVector(_Destination, false);
            destination = _Destination;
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

            // Story state freezes this logic, including the quiet-turn counter.
            if (GameControl.Instance.state != GameState.Story)
            {
                noBeHurtTurn += 1;
                // Because this runs first, reaching the limit forces walking on that same turn,
                // whatever target exists.
                if (noBeHurtTurn >= changeStateTurn)
                {
                    actionState = 0;
                }

                if (actionState == 0)
                {
                    // Tracking the current x means knockback or chasing does not pull the mob back
                    // to its old lane.
                    _Destination.x = myTransform.position.x;
                    nav.SetVector(_Destination, false);
                }
                else
                {
                    // If no attack target turns up, the mob goes back to walking on this same
                    // turn.
                    GetAtkTarget();
                    if (destTarget == null)
                    {
                        actionState = 0;
                    }
                    else
                    {
                        actionState = 1;
                    }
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

            // isMoving decides whether the mob shows Walk or Idle.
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
            // A negative value is treated as damage. It resets the counter and, when walking,
            // starts fighting.
            if (canHit && hp < 0)
            {
                noBeHurtTurn = 0;
                if (actionState == 0)
                {
                    actionState = 1;
                }
            }
        }
    }
}
