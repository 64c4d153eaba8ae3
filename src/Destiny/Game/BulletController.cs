/*
 * Homes a bullet on its Target transform every turn, aiming at the target mob's take-attack point
 * when there is one, and resolves the hit once the remaining distance is shorter than one step. On
 * arrival it dispatches BULLET_HIT, which returns through OnEvent to trigger the ability and
 * destroy the bullet. It also dispatches ATTACK, which carries the damage to the friendly
 * categories for heals and to the target categories otherwise. A lost target or leaving the screen
 * destroys the bullet without a hit.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class BulletController : BulletBaseController
    {
        private Transform myTransform;

        private Vector3 direction;

        void Awake()
        {
            myTransform = transform;
            IsPauseWhenGamePause = true;
        }


        public override void SetTargetList()
        {
            SetCategory();
        }

        public void Reset()
        {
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
            // Target reads as null once the target object is destroyed, and that ends the bullet.
            if (Target == null)
            {
                Die();
                return;
            }
            if(!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            Vector3 tartgetPos = Target.position;
            if (TargetMob != null && TargetMob.TransformTakeAttack != null)
            {
                tartgetPos = TargetMob.TransformTakeAttack.position;
            }
            float distance = Vector3.Distance(tartgetPos, myTransform.position);

            // Arrival means the bullet would overshoot within one step; with a step of 1 unit, a
            // remaining distance of 0.8 counts as a hit.
            if (distance < speed * timeScale * TurnManager.TIME_PERTURN)
            {
                if (BattleHelper.GetMobController(Target) == null) // 子弹消失
                {
                    // A target transform with no MobController left is treated as gone, so an
                    // ability-backed instance is dropped and the destroy trigger inside Die does
                    // not fire the cast ability.
                    if (ActionInstance != null && ActionInstance.CastAbility != null)
                    {
                        ActionInstance = null;
                    }
                    Die();
                }
                else // 子弹命中
                {
                    // Die is not called here; the bullet is removed when its own BULLET_HIT comes
                    // back through OnEvent.
                    BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.BULLET_HIT,
                        new object[] {Target, ID}), FacadeCategoryEnum.Bullet);
                    if (Damage.IsHeal)
                    {
                        BattleFacade.GetInstance().DispatchEvent(
                            new BattleEvent(BattleEventEnum.ATTACK, new object[] {Target.name, Damage, UnitFrom}),
                            listFriendCategory.ToArray());
                    }
                    else
                    {
                        BattleFacade.GetInstance().DispatchEvent(
                            new BattleEvent(BattleEventEnum.ATTACK, new object[] {Target.name, Damage, UnitFrom}),
                            listTargetCategory.ToArray());
                    }
                }
            }
            else // 飞行过程中(范围相交)
            {
                // The direction is recomputed every turn, so the bullet follows a moving target on
                // all three axes and faces along its path.
                direction = tartgetPos - myTransform.position;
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
                AbilityTrigger(false, BattleTriggerType.BulletHit, targets);
                // The ability's hit trigger runs before Die; Die's destroy trigger then runs with
                // Onece set and clears the instance.
                Die();
            }
            return true;
        }

        public override void SetOriginPosition(Vector3 orgPosition)
        {
            myTransform.position = orgPosition;
        }

        /// <summary>
        /// Empty, because this bullet steers from Target on every turn instead of toward a fixed
        /// point.
        /// </summary>
        public override void SetTargetPosition(Vector3 targetPosition)
        {
        }
    }
}
