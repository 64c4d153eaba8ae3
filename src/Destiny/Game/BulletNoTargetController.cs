/*
 * Flies a bullet straight along a fixed horizontal direction for a set distance and hits whatever
 * it touches through Unity trigger collisions instead of by scanning distances. Each collider
 * whose controller is in a target category is hit once, tracked in hitList, and HitTimes can end
 * the flight early. A hit dispatches BULLET_HIT, handled back in OnEvent to trigger the ability,
 * and ATTACK with the damage. Unlike the other bullets, it ignores DelayTurn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class BulletNoTargetController : BulletBaseController
    {
        private Transform myTransform;

        private Vector3 direction;

        /// <summary>
        /// Travel limit; a value of 0 leaves the bullet idle in Execute.
        /// </summary>
        public float distance;

        public int HitTimes;

        private float curDistance;

        /// <summary>
        /// Controllers already hit, so that lingering or renewed contact does not strike twice.
        /// </summary>
        private List<BaseController> hitList = new List<BaseController>();  

        void Awake()
        {
            myTransform = transform;
            IsPauseWhenGamePause = true;
        }


        public override void SetTargetList()
        {
            SetCategory();
            Reset();
        }

        public void Reset()
        {
            curDistance = 0f;
        }

        public override void Execute(int turn)
        {
            if(distance==0f)
            {
                return;
            }
            if (!CheckInScreen())
            {
                Die();
                return;
            }
            // Checked before moving, so the bullet dies on the turn after curDistance passes
            // distance.
            if(curDistance > distance)
            {
                Die();
                return;
            }
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            Vector3 add = direction.normalized * speed * timeScale * TurnManager.TIME_PERTURN;
            myTransform.position +=add;
            // Adds the length of the step just taken.
            curDistance += Vector3.Distance(add,Vector3.zero);
        }

        /// <summary>
        /// Runs from Unity's physics callbacks, separately from the turn-driven Execute.
        /// </summary>
        void OnTriggerEnter(Collider collider)
        {
            BaseController con = collider.gameObject.GetComponent<BaseController>();
            // Colliders without a BaseController, or whose Category is not a target category, are
            // ignored.
            if (con!=null&&listTargetCategory.Contains(con.Category ))
            {
                if (hitList.Contains(con))
                {
                    return;
                }
                hitList.Add(con);
                BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.BULLET_HIT, new object[] {con.transform, ID }), FacadeCategoryEnum.Bullet);
                BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.ATTACK, new object[] {con.name, Damage, UnitFrom }), listTargetCategory.ToArray());
                // HitTimes of 0 or below means no limit; a positive count kills the bullet on the
                // hit that brings it to 0.
                if (HitTimes > 0)
                {
                    HitTimes--;
                    if (HitTimes == 0)
                    {
                        Die();
                    }
                }
            }
        }

        private void Die()
        {
            AbilityTrigger(true, BattleTriggerType.BulletDestroy, null);

            BattleManager.RemoveUnit(this, false, true);
            BattleFacade.GetInstance().RemoveObserverFromCategory(this, FacadeCategoryEnum.Bullet);
            if (this != null)
            {
                Destroy(gameObject);
            }
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (evet.eventName == BattleEventEnum.BULLET_HIT)
            {
                if (ID != (string)evet.args[1])
                {
                    return true;
                }

                System.Collections.Generic.List<MobController> targets =
                    new System.Collections.Generic.List<MobController>();
                targets.Add(BattleHelper.GetMobController(evet.args[0] as Transform));
                AbilityTrigger(false, BattleTriggerType.BulletHit, targets);
            }
            return true;
        }

        public override void SetOriginPosition(Vector3 orgPosition)
        {
            myTransform.position = orgPosition;
        }

        public override void SetTargetPosition(Vector3 targetPosition)
        {
            // The direction is flattened, and the bullet turns to face the target point at its own
            // height.
            direction = targetPosition-myTransform.position;
            direction.y = 0;
            targetPosition.y = myTransform.position.y;
            myTransform.LookAt(targetPosition);
        }
    }
}
