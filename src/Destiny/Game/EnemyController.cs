/*
 * An enemy mob that on each move either follows a locked target or runs the usual target search,
 * then walks. When it gains a target after having none, it spawns a marker effect over its head in
 * the listed battle types. SetLockTarget fixes the target and radius, overriding the normal choice
 * from then on.
 */
using UnityEngine;

namespace Destiny.Game
{
    public class EnemyController : MobController
    {
        private Transform lockTarget;

        private void Awake()
        {
            this.name = Utils.getGUID();
            this.AwakeInit();
        }

        public override void Reset()
        {
            base.Reset();
            this.FindWithTag();
        }

        protected override void Move()
        {
            base.Move();
            // No movement while dead, destroyed, casting, in a special animation, or while
            // hasStoryWhenDead is set.
            if (this.State == MobActionState.Die || this.State == MobActionState.Destroy || this.State == MobActionState.CastSkill)
            {
                return;
            }
            if (this.State == MobActionState.SpecialAnimate)
            {
                return;
            }
            if (hasStoryWhenDead)
            {
                return;
            }
            // Cleared on every move, including in story mode, where MoveByCurMoveDir is then
            // skipped.
            curMoveDir = 0;
            if (GameControl.Instance.state != GameState.Story)
            {
                // flag tracks a transition: 1 means there was no target before the search, and 2
                // means one was found this call. A mob that already had a target stays at 0, so
                // the effect plays only on first acquisition.
                int flag = 0;
                if (destTarget == null)
                {
                    flag = 1;
                }
                if (lockTarget != null)
                {
                    // A locked target replaces the search entirely.
                    destTarget = lockTarget;
                }
                else
                {
                    this.GetAtkTarget();
                }
                if (flag == 1 && destTarget != null)
                {
                    flag = 2;
                }
                if (flag == 2)
                {
                    // Type 0 is compared as a raw value alongside the named battle types.
                    if (BattleCache.GetInstance().BattleInfo.Type == BattleType.Campaign
                        || BattleCache.GetInstance().BattleInfo.Type == BattleType.Copy
                        || BattleCache.GetInstance().BattleInfo.Type == BattleType.WorldQuestCopy
                        || BattleCache.GetInstance().BattleInfo.Type == 0
                        || BattleCache.GetInstance().BattleInfo.Type == BattleType.SecretLand
                        || BattleCache.GetInstance().BattleInfo.Type == BattleType.Wanted
                        || BattleCache.GetInstance().BattleInfo.Type == BattleType.Sciamachy)
                    {
                        // The marker is attached to the head point of this mob's HP float display.
                        EffectFactory.CreateEffect(BattleEffectShowType.Effect, Vector3.zero, "Region1/Battle/Effect/new/C_E_22_1", 0, 30, 1, roleHpFloatUp.head);
                    }
                }
                MoveByCurMoveDir();
            }
        }

        protected override void DispatchDie()
        {
            base.DispatchDie();
        }

        /// <summary>
        ///  显示怪物冒血
        /// </summary>
        /// <param name="hp"></param>
        protected override void ShowHudText(int hp, bool isCritical)
        {
            if (Category == FacadeCategoryEnum.Enemy)
            {
                roleHpFloatUp.ShowEnemy(hp, isCritical);
            }
            else
            {
                // Non-enemy categories get player-style float text.
                roleHpFloatUp.ShowPlayer(hp, isCritical);
            }
        }

        public void SetLockTarget(Transform target, float radius = 5)
        {
            // The lock stays in place until it is changed here, because Move never clears it.
            lockTarget = target;
            targetRadius = radius;
            StartCoroutine(SetSlowFindRoad());
        }

        /// <summary>
        /// 缓慢寻找目标
        /// </summary>
        /// <returns></returns>
        private System.Collections.IEnumerator SetSlowFindRoad()
        {
            yield return new WaitForSeconds(1);
        }
    }
}
