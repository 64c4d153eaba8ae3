/*
 * Moves a bullet in a straight horizontal line and damages each target-category mob that comes
 * within Range of it, at most once per mob. The flight ends when the bullet has flown
 * TotalDistance, left the screen or used up HitTimes. SetTargetPosition fixes the direction and
 * SetTargetList resets the travelled distance; each Execute then checks for hits before stepping
 * forward and calling the Do hook that subclasses use. A hit dispatches BULLET_HIT, which comes
 * back through OnEvent to trigger the ability, and ATTACK, which carries the damage to the target
 * categories.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class BulletColliderController : BulletBaseController
    {
        protected Transform myTransform;

        private Vector3 direction;

        public float TotalDistance;

        public float Range;

        public int HitTimes;

        protected float curDistance;

        /// <summary>
        /// Mobs already hit, which later sweeps skip; a subclass can clear it to allow repeat hits.
        /// </summary>
        protected List<MobController> listHasAttacked;

        void Awake()
        {
            myTransform = transform;
            IsPauseWhenGamePause = true;
            listHasAttacked = new List<MobController>();
        }


        public override void SetTargetList()
        {
            SetCategory();
            curDistance = 0f;
        }

        public override void Execute(int turn)
        {
            if (curTurn < DelayTurn)
            {
                curTurn++;
                return;
            }
            // A zero TotalDistance leaves the bullet idle: it neither moves nor dies.
            if (TotalDistance == 0f)
            {
                return;
            }
            if (!CheckInScreen())
            {
                Die();
                return;
            }
            // A zero direction also ends the bullet; that happens when SetTargetPosition was never
            // called or was given the bullet's own horizontal position.
            if(curDistance > TotalDistance || direction.magnitude<=0f)
            {
                Die();
                return;
            }
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            Vector3 tartgetPos = Vector3.zero;
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategorys(listTargetCategory, false);
            int n = list.Count;
            float dist = 0;
            for (int i = 0; i < n; i++)
            {
                MobController tmpMob = list[i] as MobController;
                if (tmpMob == null)
                {
                    continue;
                }
                if (listHasAttacked.Contains(tmpMob))
                {
                    continue;
                }
                tartgetPos = tmpMob.transform.position;
                if (tmpMob != null && tmpMob.TransformTakeAttack != null)
                {
                    tartgetPos = tmpMob.TransformTakeAttack.position;
                }
                // Distance is measured in the bullet's horizontal plane by copying the bullet's
                // own y onto the target point.
                tartgetPos.y = myTransform.position.y;
                dist = Vector3.Distance(tartgetPos, myTransform.position);
                // The mob's radius is subtracted, so a mob of radius 1 whose centre is 3.5 away is
                // hit when Range is 2.5.
                if (dist -tmpMob.MobModel.radius<= Range)
                {
                    listHasAttacked.Add(tmpMob);
                    BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.BULLET_HIT, new object[] { tmpMob.transform, ID }), FacadeCategoryEnum.Bullet);
                    BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.ATTACK, new object[] { tmpMob.name, Damage, UnitFrom }),listTargetCategory.ToArray());
                    // HitTimes of 0 or less means unlimited hits; a positive value counts down,
                    // and the bullet dies on the hit that reaches 0.
                    if (HitTimes > 0)
                    {
                        HitTimes--;
                        if (HitTimes == 0)
                        {
                            Die();
                            return;
                        }
                    }
                }
            }

            // The step is speed times timeScale times TurnManager.TIME_PERTURN along the flattened
            // direction, and its length is added to curDistance; with a step of 1 and
            // TotalDistance 10, curDistance reaches 11 after the eleventh move and the next
            // Execute kills the bullet.
            tartgetPos = direction.normalized * speed * timeScale * TurnManager.TIME_PERTURN;
            tartgetPos.y = 0;
            myTransform.position += tartgetPos;
            curDistance += tartgetPos.magnitude;
            Do();
        }

        protected virtual void Do()
        {
        }


        private void Die()
        {
            // Passing true clears ActionInstance, so the destroy trigger fires at most once.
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

                // The hit event carries the mob's transform, which is mapped back to its
                // MobController for the ability trigger; the bullet keeps flying afterwards.
                List<MobController> targets = new List<MobController>();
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
            // Only the horizontal part of the aim is kept, and LookAt gets a point at the bullet's
            // own height so that the model turns without tilting.
            direction = targetPosition-myTransform.position;
            direction.y = 0;
            targetPosition.y = myTransform.position.y;
            myTransform.LookAt(targetPosition);
        }
    }
}
