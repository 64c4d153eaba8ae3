/*
 * A turret unit that fires at the nearest target on a fixed cooldown. Init must run after
 * AwakeInit has found the animator: it sets range, damage and model, and turns attack speed into a
 * cooldown counted in turns. Each turn, Do refreshes the target every tenth turn, turns toward it
 * and starts the attack animation once the cooldown has elapsed. The bullet itself is spawned
 * later, when the animator raises an event that Init routed to DispatchAnimatorEvent. In story
 * state the turret sets its execute state to -1 and destroys its game object.
 */
using UnityEngine;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// 炮台的逻辑
    /// </summary>
    class ArtilleryController : BattleItemController
    {
        private float timeScale;
        private AnimatorEx animator;
        private Transform target;
        private int atkCDTurn;
        private int curAtkTurn;
        private int modelID;

        public Transform fire;
        private string bulletModelName;
        private string takeAttackName;

        private float range;
        private BattleDamage damage;

        #region Public部分
        protected override void AwakeInit()
        {
            base.AwakeInit();
            timeScale = 1;
            animator = GetComponentInChildren<AnimatorEx>();
            fire = ModelHelper.FindChindTransformByName(myTransform, "Fire");
        }

        /// <summary>
        /// 设置一些数据
        /// </summary>
        public void Init(float pRange, BattleDamage pDamage, float pSpeed, int pModelID)
        {
            range = pRange;
            damage = pDamage;
            // The cooldown in turns is turns per second divided by attacks per second, truncated.
            // For example, if TurnPerSeconds were 20 and pSpeed 3, 6.67 truncates to 6.
            atkCDTurn = (int)(TurnManager.TurnPerSeconds / pSpeed);
            modelID = pModelID;

            // The animator comes from AwakeInit's GetComponentInChildren, so Init needs that child
            // AnimatorEx to be present.
            animator.InitByModelID(modelID);
            MobModelSource mobmodelSource = Destiny.Framework.SourceCache<MobModelSource>.GetSource(modelID);
            bulletModelName = mobmodelSource.BulletModel;
            takeAttackName = mobmodelSource.TakenAttackModel;

            // Bullets are spawned from animator events, not from Do, so firing depends on the
            // attack clip raising an event.
            animator.OnEvent += DispatchAnimatorEvent;
            MobControllerHelper.AddColliderByModel(gameObject, 0, 1);
        }
        #endregion

        #region BattleItemController
        public override void TimeScale(float t)
        {
            timeScale = t;
        }

        protected override void Do(int turn)
        {
            base.Do(turn);
            if (animator == null)
            {
                return;
            }

            // The target is only searched again on turns divisible by 10, and the cached target is
            // reused in between.
            if (turn % 10 == 0)
                target = MobControllerHelper.FindNearestTarget(this);

            if (GameControl.Instance.state == GameState.Story)
            {
                SetExecuteState(-1);
                Destroy(gameObject);
                return;
            }

            if (target != null)
            {
                if (curAtkTurn >= atkCDTurn)
                {
                    if (MobControllerHelper.Turning(myTransform, target)) //炮塔要先转向,转向后才会触发攻击.
                    {
                        // The counter is reset only when the turret actually faces the target and
                        // fires, so a turret that is still turning keeps its full charge.
                        curAtkTurn = 0;
                        animator.Play(UnityHelper.EnumToString<AnimateType>(AnimateType.Attack01), false, false, true);
                    }
                }
            }

            // The counter also grows on turns with no target, so an idle turret can fire as soon
            // as it acquires a target and has turned to face it.
            curAtkTurn++;
        }
        #endregion

        #region 触发AnimatorEvent
        protected virtual void DispatchAnimatorEvent(string name)
        {
            // This local shadows the field so the spawn point can fall back to the turret root
            // when no "Fire" child was found.
            Transform myTransform = this.myTransform;
            if (fire != null)
            {
                myTransform = fire;
            }
            //发射子弹。
            BulletBaseController bullet = BulletFactory.CreateBullet(myTransform, target, 1, Category, damage, bulletModelName);
            // The event name is not checked, so any event from this animator creates a bullet
            // aimed at the current target.
            if (bullet != null)
            {
                bullet.TakenAttackName = takeAttackName;
                bullet.IsCastingAbility = true;
            }
        }
        #endregion
    }
}
