/*
 * Drives a summoned bomb unit. Init sets its blast range, damage and move speed and adds a
 * collider built from the model. Each turn, Do chases the nearest target with the nav agent while
 * playing Run, and explodes through ToBomb once Move reports false. ToBomb damages the
 * target-category controllers within range, spawns an explosion effect, hides the model and
 * destroys the object one second later. In story state the bomb removes itself at once.
 */
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    class LivingBomb : ClickBaseController
    {
        private float range;

        /// <summary>
        /// Set by ToBomb; it stops further movement in Do and stops a second explosion.
        /// </summary>
        private bool clicked;

        private BattleDamage damage;

        private Transform target;

        private float speed;

        /// <summary>
        /// Latest factor from TimeScale, passed to MobControllerHelper.Move.
        /// </summary>
        private float timeScale;

        private AnimatorEx animator;

        private NavMeshAgentExtend nav;

        /// <summary>
        /// Set only when the bomb is removed because of story state.
        /// </summary>
        private bool die;
        public LivingBomb() {}

        protected override void AwakeInit()
        {
            base.AwakeInit();

            animator = GetComponentInChildren<AnimatorEx>();
            nav = GetComponent<NavMeshAgentExtend>();
            clicked = false;
            timeScale = 1f;
            die = false;
        }

        public void Init(float pRange, BattleDamage pDamage, float pSpeed)
        {
            range = pRange;
            damage = pDamage;
            speed = pSpeed;

            MobControllerHelper.AddColliderByModel(gameObject);
        }

        public override void TimeScale(float t)
        {
            timeScale = t;
        }

        protected override void Do(int turn)
        {
            base.Do(turn);

            if (die)
                return;

            if (animator == null)
                return;

            if (clicked)
                return;

            if (GameControl.Instance.state == GameState.Story)
            {
                die = true;
                Destroy(gameObject);
                return;
            }

			// The nearest target is searched only on turns divisible by 3 (0, 3, 6, ...); on other
			// turns the last one found is kept.
			if (turn % 3 == 0) {
					target = MobControllerHelper.FindNearestTarget (this);
			}

            if (target != null)
            {
                // A false result from Move is taken as having reached the target, which triggers
                // the explosion.
                if (MobControllerHelper.Move(nav, target.position, 0, speed, timeScale))
                    animator.Play(UnityHelper.EnumToString<AnimateType>(AnimateType.Run));
                else
                {
                    ToBomb();

                    animator.Play(UnityHelper.EnumToString<AnimateType>(AnimateType.Idle));
                }
            }
        }

        private void ToBomb()
        {
            if (clicked)
                return;

            clicked = true;

            List<MobController> result = new List<MobController>();
            List<BaseController> cons = UnitContainer.Instance.GetControllerFromCategorys(listTargetCategory, false);

            int len = cons.Count;

            for (int i = 0; i < len; i++)
            {
                // Every controller of the listened categories whose distance from the bomb, as
                // measured by GetDistanceInBoundaryY, is within range is collected.
                if (TargetHelper.GetDistanceInBoundaryY(myTransform.position, cons[i].transform.position) <= range)
                {
                    result.Add(cons[i] as MobController);
                }
            }

            // The collected list is passed through TargetListFilter before damage is applied, so
            // only what remains after it is hurt.
            TargetHelper.TargetListFilter(result);
            len = result.Count;

            for (int i = 0; i < len; i++)
            {
                result[i].GetHurtDamage(damage, null);
            }

            // The explosion effect lasts TurnPerSeconds turns (one second) and is parented to the
            // bomb.
            EffectFactory.CreateEffect(
                BattleEffectShowType.Effect, myTransform.position,
                "Region1/Battle/Effect/new/C_M_11", 0, TurnManager.TurnPerSeconds, 1f, myTransform);

            // Only the model is hidden, so the object and the parented effect survive until ToDie
            // finishes.
            animator.gameObject.SetActive(false);

            StartCoroutine(ToDie());
        }

        private IEnumerator ToDie()
        {
            // WaitForSeconds follows Unity's Time.timeScale, not this unit's timeScale field.
            yield return new WaitForSeconds(1f);

            Destroy(gameObject);
        }
    }
}
