/*
 * Flies a lobbed projectile along a parabola from its launch point to its target over a fixed
 * number of turns, then reports the hit. Launch setup must run in order: SetSpeed fixes the turn
 * count, SetModifierG fixes the initial vertical speed, and only then can SetTargetPosition derive
 * the horizontal speed and the gravity term from them. Execute advances a turn counter by the time
 * scale on each call. On the final turn it dispatches BULLET_HIT to the bullet category, where
 * OnEvent turns the matching ID into an ability trigger, and ATTACK to the target categories. Die
 * then unregisters the projectile and destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 子弹的控制器
    /// </summary>
    public class BulletUpDownController : BulletBaseController
    {
        private Transform myTransform;
        private Vector3 direction;

        /// <summary>
        /// Half of the effective gravity per squared turn. SetTargetPosition solves for it so that
        /// the arc ends at the target's height.
        /// </summary>
        float gDiv2;

        private float speedXZ;
        private float speedY;

        /// <summary>
        /// Turns elapsed since flight started. It grows in steps of timeScale, so it can be
        /// fractional.
        /// </summary>
        private float passTurn;
        private int durationTurn;
        private float originalY;

        private float modifierG;

        private void Awake()
        {
            myTransform = transform;
            IsPauseWhenGamePause = true;
        }

        public override void SetTargetList()
        {
            SetCategory();
        }

        public override void Execute(int turn)
        {
            // The projectile spends DelayTurn calls idle before it flies. This counter is separate
            // from passTurn, so the arc still starts at time zero.
            if(curTurn < DelayTurn)
            {
                curTurn++;
                return;
            }

            if (Target == null || this == null)
            {
                Die();
                return;
            }

            if (gameObject != null && !gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            Vector3 position = Target.position;

            if(TargetMob != null && TargetMob.TransformTakeAttack != null)
            {
                position = TargetMob.TransformTakeAttack.position;
            }

            passTurn += timeScale;

            // The hit fires once elapsed turns reach durationTurn. For example, with durationTurn
            // 10 and timeScale 0.5, it fires on the twentieth flying call.
            if(passTurn >= durationTurn)
            {
                BattleEvent evetFacade = new BattleEvent(BattleEventEnum.BULLET_HIT, new object[]
                {
                    Target,
                    ID
                });
                BattleFacade.GetInstance().DispatchEvent(evetFacade, FacadeCategoryEnum.Bullet);

                BattleEvent evet = new BattleEvent(BattleEventEnum.ATTACK, new object[]
                {
                    Target.name,
                    Damage,
                    UnitFrom
                });
                BattleFacade.GetInstance().DispatchEvent(evet, listTargetCategory.ToArray());

                if(ActionInstance != null && ActionInstance.CastAbility != null)
                {
                    ActionInstance = null;
                }

                Die();
            }
            else
            {
                Vector3 vet = Vector3.zero;
                vet = direction.normalized * speedXZ;

                // Height above the launch point is speedY·t − gDiv2·t². For example, with speedY 1
                // and gDiv2 0.1, the height is 2.5 at t 5 and 0 at t 10.
                float y = speedY * passTurn - gDiv2 * passTurn * passTurn;

                vet.y = originalY + y;
                // Turning the absolute height into a delta lets one vector serve as both the step
                // and the facing. The horizontal direction was fixed at launch, so the arc does
                // not follow a moving target.
                vet.y -= myTransform.position.y;

                myTransform.rotation = Quaternion.LookRotation(vet);
                myTransform.position = myTransform.position + vet;
            }
        }

        private void Die()
        {
            AbilityTrigger(true, BattleTriggerType.BulletDestroy, null);

            BattleManager.RemoveUnit(this);
            BattleFacade.GetInstance().RemoveObserverFromCategory(this, FacadeCategoryEnum.Bullet);

            if (this != null && gameObject != null)
            {
                Destroy(gameObject);
            }
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (evet.eventName == BattleEventEnum.BULLET_HIT)
            {
                // BULLET_HIT goes to every bullet, so this instance acts only on events that carry
                // its own ID.
                if (ID != (string)evet.args[1])
                {
                    return true;
                }

                List<MobController> listTarget = new List<MobController>();
                listTarget.Add(BattleHelper.GetMobController(evet.args[0] as Transform));
                AbilityTrigger(false, BattleTriggerType.BulletHit, listTarget);
            }

            return true;
        }

        public override void SetOriginPosition(Vector3 orgPosition)
        {
            myTransform.position = orgPosition;
        }

        public override void SetTargetPosition(Vector3 targetPosition)
        {
            Vector3 position = Target.position;
            speedY = modifierG;
            // This solves speedY·T − gDiv2·T² = targetY − startY, so the arc reaches the target
            // height at turn T. For example, speedY 1, T 10 and a target 2 higher give gDiv2 = (10
            // − 2)/100 = 0.08. It reads Target rather than the parameter, and it needs
            // durationTurn from SetSpeed first.
            gDiv2 = (speedY * durationTurn - (position.y - myTransform.position.y)) / (durationTurn * durationTurn);

            Vector3 temp = position;
            Vector3 myP = myTransform.position;
            temp.y = 0;
            myP.y = 0;

            float range = Vector3.Distance(temp, myP);
            direction = (temp - myP).normalized;
            // Both heights are zeroed first, so this is ground distance per turn.
            speedXZ = range / durationTurn;

            originalY = myTransform.position.y;
        }

        public void SetModifierG(float modifier = 1f)
        {
            modifierG = modifier;
        }

        public override void SetSpeed(float pSpeed)
        {
            base.SetSpeed(pSpeed);

            // The speed value is reused as the flight length in whole turns, and any fraction is
            // truncated.
            durationTurn = (int)pSpeed;
        }
    }
}
