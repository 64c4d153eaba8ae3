/*
 * Drives a mob that walks straight along z toward the bottom wall while keeping its current x.
 * Taking damage switches it into attack mode through the inherited targeting and movement. It
 * drops back to walking when no attack target is found or when 30 Move calls pass without a hit.
 * ShowHudText and Move share actionState and noBeHurtTurn to carry this switch from one turn to
 * the next.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 向下移动控制器
    /// </summary>
    public class MoveDownController : MobController
    {
        /// <summary>
        /// The number of consecutive Move calls without a hit after which the mob returns to
        /// walking.
        /// </summary>
        const int changeStateTurn = 30;

        /// <summary>
        /// 0 means walk down the lane, 1 means fight using the base class movement.
        /// </summary>
        private int actionState = 0;
        protected Vector3 _Destination;

        /// <summary>
        /// Counts non-story Move calls since the last hit. ShowHudText zeroes it.
        /// </summary>
        private int noBeHurtTurn = 0;
        public bool canHit = false;
		
        public MoveDownController()
        {
        }

        private void Awake()
        {
            // The GUID name doubles as the unit id; the taunt checks compare names against
            // CasterUnitID.
            name = Utils.getGUID();
            AwakeInit();
            canHit = true;
        }

        public override void Reset()
        {
            base.Reset();
            _Destination = myTransform.position;
            // The destination is one unit past the bottom wall's z, keeping the spawn x.
            _Destination.z = UnitContainer.Instance.transWallBottom.position.z + 1;
            nav.SetVector(_Destination, false);
            destination = _Destination;
        }

        protected override void Move()
        {
            base.Move();

            // base.Move has already run, but these states skip this class's lane logic.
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

			// In Story state the counter does not advance and the mob does not move.
			if (GameControl.Instance.state != GameState.Story)
			{
	            noBeHurtTurn += 1;
	            // This check runs before the mode branch, so on the 30th quiet turn the mob
	            // returns to walking even if it has a target. For example, after a hit at counter
	            // 0, it walks again on the 30th Move.
	            if (noBeHurtTurn >= changeStateTurn)
	            {
	                actionState = 0;
	            }

	            if (actionState == 0)
	            {
	                // Pinning x to the current position keeps the path straight along z, with no
	                // pull back to the spawn lane.
	                _Destination.x = myTransform.position.x;
	                nav.SetVector(_Destination, false);
	            }
	            else
	            {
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
            // In fight mode, movement is delegated entirely to the base class.
            if (actionState == 1)
            {
                base.MoveByCurMoveDir();
                return;
            }

            // When nav reports it is not moving (arrived or blocked), the mob shows Idle.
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
            // Only negative hp values count as a hit. They reset the counter and switch a walking
            // mob to fighting.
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
