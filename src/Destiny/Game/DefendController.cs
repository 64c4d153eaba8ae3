/*
 * A defended target whose HP is drained by escaping runners rather than by attacks. Each rise of
 * BattleCache.CurrentRunMonsterAmount applies one fixed hit per new runner, and the hit is sized
 * so that RunMonsterTotal runners use up the starting HP.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Game
{
	public class DefendController : DoNothingController
	{
        private int adjustHP;

        private int adjustCount;

        private void Awake()
        {
            this.name = Utils.getGUID();
            this.AwakeInit();
        }

        protected override void PlayDefaultAnimator()
        {
            lastState = State;
            State = MobActionState.Default;
            animator.Play(DefaultAnimateType);
        }

        public override void Reset()
        {
            base.Reset();
            // The hit size is the starting HP split over all runners and rounded up, e.g. 1000 HP
            // and 3 runners gives 334, so three hits (1002) use up the HP.
            adjustHP = Mathf.CeilToInt(this.MobModel.GetAttribute(AttributeType.HitPoint) * 1.0f / BattleCache.GetInstance().RunMonsterTotal);
            adjustCount = 0;
        }

        protected override void Move()
        {
            base.Move();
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
            // Compares against the count already handled, so each runner is charged once even when
            // several arrive between calls.
            if (BattleCache.GetInstance().CurrentRunMonsterAmount > adjustCount)
            {
                int count = BattleCache.GetInstance().CurrentRunMonsterAmount - adjustCount;
                adjustCount = BattleCache.GetInstance().CurrentRunMonsterAmount;
                for (int i = 0; i < count; i++)
                {
                    BattleDamage damage = new BattleDamage();
                    // Excluded from battle statistics; the negative Damage goes through AddjustHp
                    // like any other hit.
                    damage.SetNoStatistic();
                    damage.Damage = -adjustHP;                    
                    this.AddjustHp(damage, null, DamageType.Physical);
                }
            }
        }

        protected override void ShowHudText(int hp, bool isCritical)
        {
            roleHpFloatUp.ShowEnemy(hp, isCritical);
        }

        protected override void DispatchDie()
        {
            base.DispatchDie();
        }
    }
}
