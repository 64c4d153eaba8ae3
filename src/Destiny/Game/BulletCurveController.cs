/*
 * Flies a bullet along a cubic Bezier from its origin to a target point, advancing a curve
 * parameter each turn and dispatching the hit when the parameter reaches 1. SetOriginPosition must
 * run before SetTargetPosition, because the curve is built from the stored start. Target must also
 * be set first, since SetTargetPosition reads it. The hit returns through OnEvent, which triggers
 * the ability and destroys the bullet.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class BulletCurveController : BulletBaseController
    {
        private Transform myTransform;

        Vector3 start;
        Vector3 end;

        private Bezier bezier;

        /// <summary>
        /// Curve parameter, running from 0 at the origin to 1 at the end point.
        /// </summary>
        float curTime = 0;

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
            if (Target == null)
            {
                Die();
                return;
            }
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            // The parameter grows by speed × 0.1 × TIME_PERTURN × timeScale per turn, so travel
            // time does not depend on the curve length; with speed 20 at normal time scale, the
            // flight takes 1 / (2 × TIME_PERTURN) turns.
            curTime += speed * 0.1f * TurnManager.TIME_PERTURN * timeScale;
            // Hit events are dispatched from the first turn on which the parameter reaches 1;
            // OnEvent destroys the bullet when the event comes back.
            if (curTime >= 1)
            {
                BattleFacade.GetInstance().DispatchEvent(new BattleEvent(BattleEventEnum.BULLET_HIT,
                   new object[] { Target, ID }), FacadeCategoryEnum.Bullet);
                BattleFacade.GetInstance().DispatchEvent(
                    new BattleEvent(BattleEventEnum.ATTACK, new object[] { Target.name, Damage, UnitFrom }),
                    listTargetCategory.ToArray());
            }
            else // 飞行过程中(范围相交)
            {
                Vector3 pos = bezier.GetPointAtTime(curTime);
                myTransform.position = pos;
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
                Die();
            }
            return true;
        }

        public override void SetOriginPosition(Vector3 orgPosition)
        {
            myTransform.position = orgPosition;
            start = orgPosition;
        }

        public override void SetTargetPosition(Vector3 targetPosition)
        {
            Vector3 tartgetPos = Target.position;
            if (TargetMob != null && TargetMob.TransformTakeAttack != null)
            {
                tartgetPos = TargetMob.TransformTakeAttack.position;
            }
            
            end = targetPosition;
            // The end point keeps the given x and z but takes its height from the target's
            // take-attack point, or from Target when there is none.
            end.y = tartgetPos.y;
            Vector3 middle = Vector3.zero;
            // The first inner control point gets a random x between -6 and 6, so that successive
            // bullets bend differently, and a z of half the z distance from start to end; the
            // second inner control point is Vector3.zero.
            middle.x = MathHelper.GetRandom(-6, 6);
            middle.y = end.y;
            middle.z = (end.z - start.z)*0.5f;
            bezier = new Bezier(start, middle, Vector3.zero, end);
            curTime = 0;
        }
    }
}
