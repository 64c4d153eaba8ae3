/*
 * Runs a timed self-cast at the caster's position: on successive Execute calls it plays a warning
 * effect, then a burst effect, then puts two statuses on the caster and destroys itself. init must
 * run before Execute, because it caches the transform, reads the status level from the cast
 * ability and builds the toxic damage packet that AddStatus passes into both statuses. Execute
 * steps through a small state counter with a per-state turn counter, and the caster's animator
 * stays frozen from the warning until the statuses land. If the caster dies or is destroyed first,
 * the object is removed and no status is applied.
 */
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// (47)阿鲁加之塑源
    /// </summary>
    //<IParam1> 780 </IParam1><!--[质能吸收] 持续时间(单位:秒)-->
    //<IParam2> 1920 </IParam2><!--[变异消解] 持续时间(单位:秒)-->
    class ALuJiaZhiSuYuan : BaseAbilityEffectMono
    {
        //多少帧后开始播放预警特效
        private const int Effect1Turn = 0;

        //预警特效播放后多少帧开始播放爆发的特效
        private const int Effect2Turn = 48;
        //爆发特效播放后多少帧给施法者添加状态
        private const int AddStatusTurn = 20;

        private const DamageType damageType = DamageType.Toxic;

        // DebuffID  变异毒化 自身变成吸收（将受到所有属性的50%伤害）
        private const int StatusIDDebuff = 57;
        // 吸收
        private const int StatusIDChange = 58;

        //智能判定半径
        private float range = 0;

        //需要添加的状态的持续时间
        private int statusDuration;

        private BattleDamage battleDamage;

        /// <summary>
        /// Defaults to 1 and is replaced in init by the cast ability's level when an ability is
        /// present; it is passed to StatusFactory as the status level.
        /// </summary>
        private int statusLevel = 0;

        private Transform myTransform;

        private ParticleScaler pScale;

        /// <summary>
        /// Sequence step: 0 waits for the warning, 1 waits for the burst, 2 waits to apply the
        /// statuses, and 3 means finished. No case handles 3, and dying already stops Execute by
        /// then.
        /// </summary>
        private int state = 0;

        /// <summary>
        /// Counts Execute calls since the last state change. It is reset to 0 at each transition
        /// and incremented at the end of every Execute that gets past the early returns.
        /// </summary>
        private int curTurn = 0;

        //是否死亡
        private bool dying = false;
        #region 执行

        public override void init()
        {
            base.init();
            // CheckUnit returns true only after it has destroyed the object (no targets and no
            // caster), so nothing below may touch the caster in that case.
            if (CheckUnit())
            {
                return;
            }
            myTransform = this.transform;
            myTransform.position = ActionInstance.CasterUnit.transform.position;
            myTransform.localScale = Vector3.one;
            dying = false;
            curTurn = 0;
            this.range = ActionInstance.CastAbility != null ? ActionInstance.CastAbility.Data.SelectRange : 0;
            statusDuration = (int)Para1;
            statusLevel = 1;
            if (ActionInstance.CastAbility != null)
            {
                statusLevel = ActionInstance.CastAbility.Level;
            }
            battleDamage = ActionInstance.CasterUnit.MobModel.CastAttack(damageType);
            battleDamage.Type = DamageType.Toxic;
            if (ActionInstance.CastAbility != null)
            {
                // The caster's attack for the toxic type is multiplied by the ability's
                // DamageRadio. Convert.ToInt32 rounds half to even, so 101 × 0.5 = 50.5 becomes
                // 50.
                battleDamage.Damage = System.Convert.ToInt32(battleDamage.Damage * ActionInstance.CastAbility.Data.DamageRadio);
            }
        }
        /// <summary>
        /// 每帧都执行该方法，以逻辑帧跑
        /// </summary>
        public override void Execute(int turn)
        {
            if (dying)
                return;
            // This runs before base.Execute and the state machine, so a dead or destroyed caster
            // ends the sequence with no statuses and no further effects.
            if (ActionInstance.CasterUnit == null || ActionInstance.CasterUnit.State == MobActionState.Die || ActionInstance.CasterUnit.State == MobActionState.Destroy)
            {
                dying = true;
                Destroy(gameObject);
                return;
            }

            base.Execute(turn);
            //状态0:播放预警特效
            //状态1:播放爆发特效
            //状态2:添加状态并销毁
            switch (state)
            {
                // Timing trace: with Effect1Turn 0 the warning fires on the first Execute. curTurn
                // is then reset and incremented to 1, so the burst fires 48 calls later and the
                // statuses 20 calls after that, on calls 1, 49 and 69.
                case 0:
                    if (curTurn >= Effect1Turn)
                    {
                        // Freezes the caster's animation for the whole sequence; the matching
                        // StopAnimator(false) is reached only in state 2.
                        ActionInstance.CasterUnit.StopAnimator(true);
                        PlayStartEffect();
                        curTurn = 0;
                        state = 1;
                    }
                    break;
                case 1:
                    if (curTurn >= Effect2Turn)
                    {
                        PlayEffect();
                        curTurn = 0;
                        state = 2;
                    }
                    break;
                case 2:
                    if (curTurn >= AddStatusTurn)
                    {
                        AddStatus();

                        // dying is set before Destroy because Unity removes the object at the end
                        // of the frame. Any Execute in between returns at the first check instead
                        // of repeating AddStatus.
                        dying = true;

                        ActionInstance.CasterUnit.StopAnimator(false);
                        Destroy(gameObject);

                        curTurn = 0;
                        state = 3;
                    }
                    break;
            }
            curTurn++;
        }

        #region 播放特效,状态

        /// <summary>
        /// 播放预警特效
        /// </summary>
        private void PlayStartEffect()
        {
            // Effect lifetime in turns is 2.6 seconds times TurnPerSeconds, rounded up; for
            // example, 20 turns per second gives 52 turns.
            int turn = Mathf.CeilToInt(2.6f * TurnManager.TurnPerSeconds);
            //播放Effect
            EffectFactory.CreateEffect(BattleEffectShowType.Effect, Vector3.zero, "Region1/Battle/Effect/skills/H_8_skill",0, turn, myTransform.localScale.x, myTransform,true);
        }


        /// <summary>
        /// 播放特效
        /// </summary>
        private void PlayEffect()
        {
            //播放Effect
            int turn = Mathf.CeilToInt(1.5f * TurnManager.TurnPerSeconds);
            turn = Mathf.CeilToInt(1.5f * TurnManager.TurnPerSeconds);
            // The burst lasts 1.5 seconds in turns, rounded up, which is 30 at 20 turns per
            // second.
            EffectFactory.CreateEffect(BattleEffectShowType.Effect, Vector3.zero, "Region1/Battle/Effect/skills/H_8_bossfangda",0, turn, myTransform.localScale.x, myTransform, true);
        }
        #endregion

        

        //给怪物添加debuff状态
        private void AddStatusToEnemy()
        {
            for (int i = 0, count = targets.Count; i < count; i++)
            {
                var status = StatusFactory.CreateStatus(StatusIDDebuff, statusDuration * TurnManager.TurnPerSeconds, battleDamage, ActionInstance, targets[i], 1, 0, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.AbilityID : default, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.StoneID : default, statusLevel);
                BattleStatusHelper.AddStatus(ActionInstance, ActionInstance.CasterUnit, targets[i], status, status.Duration);
            }
        }
        //对施法者增加Buff 吸收
        private void AddStatus()
        {
            // 变异毒化
            statusDuration = (int)Para1;
            // Para1 and Para2 give status durations in seconds, converted to turns here; Para1 =
            // 60 at 20 turns per second gives 1200 turns. Without a cast ability, the ability and
            // stone ids fall back to default.
            var debuffStatus = StatusFactory.CreateStatus(StatusIDDebuff, statusDuration * TurnManager.TurnPerSeconds, battleDamage, ActionInstance, ActionInstance.CasterUnit, 1, 0, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.AbilityID : default, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.StoneID : default, statusLevel);
            BattleStatusHelper.AddStatus(ActionInstance, ActionInstance.CasterUnit, ActionInstance.CasterUnit, debuffStatus, debuffStatus.Duration);

            // 吸收
            statusDuration = (int)Para2;
            // The second status reuses statusDuration, now taken from Para2, along with the same
            // damage packet and level as the first. Both statuses target the caster, which is also
            // their source.
            var statusChange = StatusFactory.CreateStatus(StatusIDChange, statusDuration * TurnManager.TurnPerSeconds, battleDamage, ActionInstance, ActionInstance.CasterUnit, 1, 0, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.AbilityID : default, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.StoneID : default, statusLevel);
            BattleStatusHelper.AddStatus(ActionInstance, ActionInstance.CasterUnit, ActionInstance.CasterUnit,statusChange, statusChange.Duration);
        }
        #endregion

    }
}
