/*
 * Steers a bullet toward its Target on the ground plane each turn. When AttackPath is set, it also
 * hits each target-category mob within Range of its path, at most once per mob. A hit dispatches
 * BULLET_HIT, handled back in OnEvent to trigger the ability, and ATTACK with the damage. When the
 * remaining distance drops below one step, the bullet finishes: without AttackPath it hits Target
 * itself, and in either mode it then dies. HitTimes can end the flight early during the path
 * sweep.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class BulletPathController : BulletBaseController
    {
        private Transform myTransform;

        private Vector3 direction;

        /// <summary>
        /// Chooses between sweeping damage along the path and a single hit on Target at arrival.
        /// </summary>
        public bool AttackPath;

        public float Range;

        public int HitTimes;

        /// <summary>
        /// Mobs hit by the path sweep; subclasses may pre-fill it to exclude mobs.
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
        }

        public override void Execute(int turn)
        {
            if (curTurn < DelayTurn)
            {
                curTurn++;
                return;
            }
            if (!CheckInScreen())
            {
                Die();
                return;
            }
            // A destroyed or cleared Target ends the bullet at once, without a hit.
            if (Target == null)
            {
                Die();
                return;
            }
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            Vector3 targetPos = Vector3.zero;
            Vector3 myPos= Vector3.zero;

            if (AttackPath)
            {
                // The sweep runs before the move, so each mob is tested against the position
                // reached at the end of the previous turn.
                List<BaseController> list = UnitContainer.Instance.GetControllerFromCategorys(listTargetCategory, false);
                int n = list.Count;
                float dist = 0;
                for (int i = 0; i < n; i++)
                {
                    MobController mob = list[i] as MobController;
                    if (listHasAttacked.Contains(mob))
                    {
                        continue;
                    }
                    targetPos = mob.transform.position;
                    if (mob != null && mob.TransformTakeAttack != null)
                    {
                        targetPos = mob.TransformTakeAttack.position;
                    }
                    targetPos.y = 0;

                    myPos = myTransform.position;
                    myPos.y = 0;

                    // Centre-to-centre distance on the ground plane; unlike the collider bullet,
                    // this test does not subtract the mob's radius.
                    dist = Vector3.Distance(targetPos, myPos);

                    Vector3 t = Target.position;
                    t.y = 0;
                    if (dist  <= Range)
                    {
                        listHasAttacked.Add(mob);
                        BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.BULLET_HIT, new object[] { mob.transform, ID }), FacadeCategoryEnum.Bullet);
                        BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.ATTACK, new object[] { mob.name, Damage, UnitFrom }), listTargetCategory.ToArray());
                        // HitTimes of 0 or below means no limit; otherwise the bullet dies on the
                        // hit that brings it to 0 and skips the rest of the turn.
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
            }  

            // The aim point is the take-attack transform of Target's mob when there is one,
            // flattened to y 0 like the bullet's own position.
            targetPos = Target.position;
            if (TargetMob != null && TargetMob.TransformTakeAttack != null)
            {
                targetPos = TargetMob.TransformTakeAttack.position;
            }
            targetPos.y = 0;

            myPos = myTransform.position;
            myPos.y = 0;

            float distance = Vector3.Distance(targetPos, myPos);

            // Arrival is when the ground distance is shorter than one step, speed × timeScale ×
            // TIME_PERTURN.
            if (distance < speed * timeScale * TurnManager.TIME_PERTURN)
            {
                if (!AttackPath)
                {
                    BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.BULLET_HIT,
                     new object[] { Target, ID }), FacadeCategoryEnum.Bullet);
                    BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.ATTACK, new object[] { Target.name, Damage, UnitFrom }), listTargetCategory.ToArray());
                }
                // Dropping an ability-backed instance means Die's destroy trigger does nothing;
                // status-backed instances still get BulletDestroy.
                if (ActionInstance != null && ActionInstance.CastAbility != null)
                {
                    ActionInstance = null;
                }
                Die();
            }
            else // 飞行过程中(范围相交)
            {
                // The direction has no y part, so the step keeps the bullet's current height, and
                // the model faces along the ground direction.
                direction = targetPos - myPos; 
                direction.y = 0;
                myTransform.position += direction.normalized * speed * timeScale * TurnManager.TIME_PERTURN;
                myTransform.rotation = Quaternion.LookRotation(direction);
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
                // Unlike BulletController, this bullet is not destroyed here, so a path bullet
                // keeps flying after each hit.
                AbilityTrigger(false, BattleTriggerType.BulletHit, targets);
            }
            return true;
        }

        public override void SetOriginPosition(Vector3 orgPosition)
        {
            myTransform.position = orgPosition;
        }

        /// <summary>
        /// Empty, because the heading is recomputed from Target on every turn.
        /// </summary>
        public override void SetTargetPosition(Vector3 targetPosition)
        {
        }
    }
}
