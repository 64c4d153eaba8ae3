/*
 * Walks a unit 36 units along z from its spawn point, then removes it. Enemies head toward
 * negative z and all other categories head toward positive z. Collision is turned off, and the
 * unit dies once the remaining distance fits inside one turn's step.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 走过一个屏幕的距离离开控制器
    /// </summary>
    public class MoveOneScreenController : MobController
    {
        protected Vector3 _Destination;
		
        public MoveOneScreenController()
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
            _Destination = myTransform.position;
            // Category picks the direction. For example, an enemy spawned at z 50 targets z 14.
            if (Category == FacadeCategoryEnum.Enemy)
            {
                _Destination.z -= 36;
            }
            else
            {
                _Destination.z += 36;
            }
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

            if (GameControl.Instance.state != GameState.Story)
            {
                // Re-pinning x to the current position each turn keeps the walk purely along z.
                _Destination.x = myTransform.position.x;
                nav.SetVector(_Destination, false);
                // Collision is switched off each turn so the unit passes through others.
                nav.SetNeedCollider(false);
                nav.DoMove(TurnManager.TIME_PERTURN, true);


                var distance = TargetHelper.GetDistanceInBoundaryY(_Destination, myTransform.position);
                var d = nav.speed * TurnManager.TIME_PERTURN;
                // If speed times TIME_PERTURN is 0.6, the unit dies once it is within 0.6 of the
                // goal, instead of overshooting on the next step.
                if (distance <= d)
                {
                    Die();
                }
            }
        }
    }
}
