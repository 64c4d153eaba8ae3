/*
 * Holds a lightning strike at its target point for a countdown, then resolves the hit on whichever
 * Enemy or Hero unit stands nearest that point. SetOriginPosition records the start point.
 * SetTargetPosition then faces the object from there toward the end point and moves it onto that
 * point. Once the countdown runs out, Execute dispatches BULLET_HIT to the bullet category on each
 * call. OnEvent fires the cast ability once for that unit and calls Die, which unregisters the
 * object and destroys it after a delay.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace Destiny.Game
{
    /// <summary>
    /// 雷法
    /// </summary>
    [RequireComponent(typeof(LineRenderer))]
    public class LightningBulletController : BulletBaseController
    {
        // 闪电持续时间
        private float delay = 5f;

        private Transform myTransform;
        private Vector3 end;

        private Vector3 curEndPos;

        private LineRenderer lineRenderer;

        private void Awake()
        {
            myTransform = transform;
            lineRenderer = GetComponent<LineRenderer>();
            var par = GetComponent<ParticleSystemRenderer>();
            float range = Vector3.Distance(end, curEndPos);
            par.lengthScale = range / 5 * 4;
        }

        /// <summary>
        /// 循环利用时重置
        /// </summary>
        public void Reset()
        {
        }

        public override void Execute(int turn)
        {
            // The countdown is in time-scale units. With delay 5 and timeScale 1, the strike
            // resolves on the sixth call, when delay reaches −1.
            delay -= timeScale;
            if (delay < 0)
            {
                var container = UnitContainer.Instance;

                // Both Enemy and Hero are searched, so the strike can land on a unit of either
                // side.
                List<FacadeCategoryEnum> targetCategory = new List<FacadeCategoryEnum>();
                targetCategory.Add(FacadeCategoryEnum.Enemy);
                targetCategory.Add(FacadeCategoryEnum.Hero);
                var list = container.GetControllerFromCategorys(targetCategory);

                // No unit of either category may still be alive, so the nearest one can be null.
                var nearUnit = (from a in list where a != null select a).OrderBy(a => Vector3.Distance(end, a.transform.position)).FirstOrDefault();
                if (nearUnit == null)
                {
                    Die();
                    return;
                }

                BattleEvent evet = new BattleEvent(BattleEventEnum.BULLET_HIT, new object[]
                {
                    nearUnit.transform,
                    ID
                });
                BattleFacade.GetInstance().DispatchEvent(evet, FacadeCategoryEnum.Bullet);
            }
        }

        private void Die()
        {
            BattleManager.RemoveUnit(this);
            BattleFacade.GetInstance().RemoveObserver(this);

            if (this != null)
            {
                // Destruction waits 1.5 seconds, so the object stays in the scene briefly after it
                // leaves the manager and the facade.
                Destroy(gameObject, 1.5f);
            }
        }

        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            if (evet.eventName == BattleEventEnum.BULLET_HIT)
            {
                // There is no ID check, so any BULLET_HIT delivered to this observer ends the
                // strike. Nulling ActionInstance stops the ability from firing again if another
                // event arrives before destruction.
                if (ActionInstance != null && ActionInstance.CastAbility != null)
                {
                    List<MobController> listTarget = new List<MobController>();
                    listTarget.Add(BattleHelper.GetMobController(evet.args[0] as Transform));
                    ActionInstance.CastAbility.Trigger(ActionInstance.CasterUnit, ActionInstance, BattleTriggerType.BulletHit, listTarget);
                    ActionInstance = null;
                }
                Die();
            }
            return true;
        }

        public override void SetOriginPosition(Vector3 orgPosition)
        {
            myTransform.position = orgPosition;
            curEndPos = orgPosition;
        }

        public override void SetTargetPosition(Vector3 targetPosition)
        {
            // 画到指定位置
            end = targetPosition;

            // Facing is set before the move, so the object points along the line from the earlier
            // origin to the end point.
            transform.LookAt(end);
            transform.position = end;
        }
    }
}
