/*
 * Runs a boss-style mob whose special abilities are grouped into HP-percent phases and cast in
 * turn on a rest timer, optionally with an interruptible or uninterruptible wind-up. Setup order
 * is SetAbilityLevel, which clears the phase data, then GetAbilityCD once per ability, then Reset,
 * whose InitAbility builds the per-phase lists and selects the first ability.
 * ChangePropertyPerTurn advances the rest or wind-up counter each logic turn, Attack casts when
 * the rest is done, and the animation-finish callback or StopCurrentSkill moves on to the next
 * ability. Damage can move the mob to a later phase, and uiState trails castAbilityState by 15
 * turns for the battle UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class CastAbilityByCDController : MobController
    {
        /// <summary>
        /// Targets found for a cast that did not execute are kept here and reused on the next
        /// attempt; a successful cast clears them.
        /// </summary>
        private List<MobController> listTarget;

        /// <summary>
        /// Set when a timed ability is cast and cleared only when Move sees the Idle state; while
        /// it is set, Attack does no basic attack.
        /// </summary>
        private bool castingCDSkill;

        // 当前持续回合数（休息）
        public int CurTurnToNextSkill;

        // 休息回合数
        public int NextSkillTurn;

        // ability列表 大列表2 具体阶段 小列表 ability列表
        private List<List<BattleAbility>> ListAbilityInHPSteps;

        // 血量阶段列表
        private List<int> listHPSteps;

        // 血量对应的ability列表
        private Dictionary<int, List<MobAbility>> dictHPStepToAbilitys;

        // 血量阶段索引
        private int curHPStepIndex = 0;

        // ability索引
        private int curCDAbilityIndex = 0;

        // 施放技能等级
        private int abilityLevel;

        // 施展技能为时态
        // 0、休息中	     优先级（0）
        // 1、休息后	     优先级（0）
        // 2、正在前摇中     优先级（4）假如可以打断，就进入1的状态
        // 3、正在施放中 	 优先级（4）不能打断，但施放完可进入0
        // 4、等待下个调度   优先级（5）让界面刷新新状态，会延迟15个回合
        private int castAbilityState = 0;

        // 当前技能是否能被打断
        private bool canStop = false;

        // 当前前摇
        public int curLeadTurn;

        // 前摇上限
        public int defendLeadTurn;

        // 是否开始前摇
        private bool startLead;

        public bool ShowNextAbility = true;

        // 刷新两次休息条的回合计数
        private int waitTurn;

        // 给UI用的状态
        // -1：初始化，可以刷新
        // 0、休息中	     优先级（0）
        // 1、休息后	     优先级（0）
        // 2、正在前摇中     优先级（4）假如可以打断，就进入1的状态
        // 3、正在施放中 	 优先级（4）不能打断，但施放完可进入0
        // 4、等待下个调度   优先级（5）让界面刷新新状态，会延迟15个回合
        private int uiState = -1;

        /// <summary>
        /// Invoked after each successful cast and after each interrupt made by
        /// StopCurrentSkill(true); neither call is null-checked, so a handler must be assigned
        /// before either can happen.
        /// </summary>
        public DelegateCastSkill OnDelegateCastSkill;

        public DelegateCastSkill OnDelegateInterruptSkill;

        public delegate void DelegateCastSkill();

        public delegate void DelegateInterruptSkill();

        private void Awake()
        {
            // This GUID name is what CastSkill compares against to avoid turning toward itself.
            this.name = Utils.getGUID();
            this.AwakeInit();
            ListAbilityInHPSteps = new List<List<BattleAbility>>();
            listHPSteps = new List<int>();
            dictHPStepToAbilitys = new Dictionary<int, List<MobAbility>>();
            this.canStop = false;
        }

        public override void Reset()
        {
            base.Reset();
            this.FindWithTag();
            // InitAbility runs on every Reset, so the data from SetAbilityLevel and GetAbilityCD
            // must already be in place.
            this.InitAbility();
        }

        /// <summary>
        /// 设置ability的等级
        /// </summary>
        /// <param name="level"></param>
        public void SetAbilityLevel(int level)
        {
            listHPSteps.Clear();
            dictHPStepToAbilitys.Clear();
            ListAbilityInHPSteps.Clear();
            abilityLevel = level;
        }

        /// <summary>
        /// 获得ability时间
        /// </summary>
        /// <param name="mobAbility"></param>
        public void GetAbilityCD(MobAbility mobAbility)
        {
            // HpPercent must be a whole number; int.Parse throws on anything else.
            int hp = int.Parse(mobAbility.HpPercent);
            if (!listHPSteps.Contains(hp))
            {
                listHPSteps.Add(hp);
            }
            if (dictHPStepToAbilitys.ContainsKey(hp))
            {
                List<MobAbility> list = dictHPStepToAbilitys[hp];
                int len = list.Count;
                bool flag = false;
                // Keeps each phase list sorted by Index ascending: the new ability goes before the
                // first one with a larger Index, so equal indices keep arrival order, e.g. 1, 3
                // plus 2 gives 1, 2, 3.
                for (int i = 0; i < len; i++)
                {
                    if (mobAbility.Index < list[i].Index)
                    {
                        list.Insert(i, mobAbility);
                        flag = true;
                        break;
                    }
                }
                if (!flag)
                {
                    list.Add(mobAbility);
                }
            }
            else
            {
                dictHPStepToAbilitys.Add(hp, new List<MobAbility>() { mobAbility });
            }
        }

        /// <summary>
        /// 初始化ability
        /// </summary>
        public void InitAbility()
        {
            // Sorts thresholds descending, e.g. 100, 50, 20, so phase 0 is the healthiest and
            // higher indices mean lower HP.
            listHPSteps.Sort(delegate(int x, int y) { return -(x.CompareTo(y)); });
            int stepLen = listHPSteps.Count;
            for (int i = 0; i < stepLen; i++)
            {
                List<BattleAbility> list = new List<BattleAbility>();
                List<MobAbility> source = dictHPStepToAbilitys[listHPSteps[i]];
                int abilityLen = source.Count;
                for (int j = 0; j < abilityLen; j++)
                {
                    MobAbility mobAbility = source[j];
                    BattleAbility item = new BattleAbility(mobAbility.AbilityID)
                    {
                        AnimateType = mobAbility.Type,
                        NormalAmount = mobAbility.AutoUseInterval
                    };
                    item.SetLevel(abilityLevel);
                    item.CanStopInReady = mobAbility.CanStop;
                    // Converts the cooldown from seconds to turns and rounds down, e.g. 2.5 s at
                    // 10 turns per second gives 25.
                    item.ReadyTurn = Mathf.FloorToInt(mobAbility.AbilityCD * TurnManager.TurnPerSeconds);
                    item.HasLastCanStop = mobAbility.HasLeadCanStop;
                    item.HasLastNoStop = mobAbility.HasLeadNoStop;
                    list.Add(item);
                }
                ListAbilityInHPSteps.Add(list);
            }
            if (ListAbilityInHPSteps.Count > 0)
            {
                curHPStepIndex = 0;
                // Starting from -1 lets the increment in EnterNextAbility land on the first
                // ability.
                curCDAbilityIndex = -1;
                this.EnterNextAbility();
            }
        }

        /// <summary>
        /// 设置当前step
        /// </summary>
        private void SetCurStep()
        {
            int curHp = this.MobModel.GetAttribute(AttributeType.HitPoint);
            if (curHp <= 0)
            {
                return;
            }
            int maxHp = this.MobModel.GetAttribute(AttributeType.MaxHitPoint);
            // HP as a float percentage of max, e.g. 400 of 1000 gives 40.
            float per = curHp * 1.0f / maxHp * 100;
            // 找到step
            int hpLen = listHPSteps.Count;
            // The search starts at the current phase, so healing never moves the phase back. With
            // thresholds 100, 50, 20 and 40 percent HP, the first threshold not above 40 is 20, so
            // the phase becomes index 2.
            for (int i = curHPStepIndex; i < hpLen; i++)
            {
                // 找到阶段
                if (per >= listHPSteps[i])
                {
                    if (curHPStepIndex < i)
                    {
                        curHPStepIndex = i;
                        // The voice trigger receives the one-based phase number.
                        MobHelper.TriggerUniqueVoice(MobSourceOriginal, VoiceTriggerType.Voice_BossStep, 100, (curHPStepIndex + 1).ToString(), this.name, string.Empty, this);
                        curCDAbilityIndex = -1;
                        this.EnterNextAbility();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 获得当前技能单元
        /// </summary>
        /// <returns></returns>
        public AbilitySource GetCurrentSource()
        {
            AbilitySource source = null;
            if (ListAbilityInHPSteps.Count > 0)
            {
                // Relies on curCDAbilityIndex being valid, which InitAbility's call to
                // EnterNextAbility provides.
                source = ListAbilityInHPSteps[curHPStepIndex][curCDAbilityIndex].Data;
            }
            return source;
        }

        /// <summary>
        /// 下一个技能
        /// </summary>
        private void EnterNextAbility()
        {
            curCDAbilityIndex++;
            // Wraps to the start of the phase, e.g. with three abilities index 2 moves to 0, so
            // abilities repeat in Index order.
            if (curCDAbilityIndex >= ListAbilityInHPSteps[curHPStepIndex].Count)
            {
                curCDAbilityIndex = 0;
            }

            CurTurnToNextSkill = 0;
            NextSkillTurn = ListAbilityInHPSteps[curHPStepIndex][curCDAbilityIndex].ReadyTurn;
            canStop = ListAbilityInHPSteps[curHPStepIndex][curCDAbilityIndex].CanStopInReady;
            // States 0 and 1 are both resting; 1 marks that the chosen ability can be interrupted
            // during its wind-up.
            if (canStop)
            {
                castAbilityState = 1;
            }
            else
            {
                castAbilityState = 0;
            }
            ShowNextAbility = true;
        }

        /// <summary>
        /// 增减HP
        /// </summary>
        /// <param name="damage"></param>
        /// <param name="damageFrom"></param>
        public override void AddjustHp(
            BattleDamage damage,
            BaseController damageFrom,
            DamageType dt,
            bool isCritical = false,
            bool isNormalAttack = false,
            bool showNumber = true,
            bool justShow = false,
            int showHP = 0
            )
        {
            base.AddjustHp(damage, damageFrom, dt, isCritical, isNormalAttack, showNumber, justShow, showHP);
            // Only negative Damage rechecks the HP phase.
            if (damage.Damage < 0)
            {
                this.SetCurStep();
            }           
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
            if (this.State == MobActionState.Idle)
            {
                // Returning to Idle ends the timed-skill phase, so Attack may use basic attacks
                // again.
                castingCDSkill = false;
            }
            curMoveDir = 0;
            if (GameControl.Instance.state != GameState.Story)
            {
                this.GetAtkTarget();
                this.MoveByCurMoveDir();
            }
        }

        private void CastSkill(BattleAbility ability)
        {
            if (listTarget == null)
            {
                // The attack range attribute is scaled by 0.01 for the target search; targets kept
                // from an earlier attempt skip the search.
                listTarget = BattleAbilityHelper.GetTargets(ability, this, this.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f);
            }
            if (listTarget != null && listTarget.Count > 0)
            {
                if (listTarget[0] != null)
                {
                    // Names are GUIDs set in Awake, so this skips turning when the first target is
                    // the caster itself.
                    if (listTarget[0].name != this.name)
                    {
                        if (nav != null)
                        {
                            nav.SetNeedTurn(false);
                        }
                        TurnImmediately(listTarget[0].transform.position - myTransform.position);
                        skillTarget = listTarget[0].transform;
                    }
                }
            }
            if (ability.Excute(this, listTarget,false))
            {
                OnDelegateCastSkill();
                BattleAbilityHelper.Trigger(this, BattleTriggerType.UnitAbilityBefore, listTarget);

                // Clearing the cache makes the next cast search for targets again.
                listTarget = null;
                // 进入技能播放阶段
                castAbilityState = 4;
                // State 4 lasts until an animation finish calls EnterNextAbility, though Attack
                // replaces it with a wind-up state right after this returns when the ability has
                // one.
                ShowNextAbility = true;
                lastState = State;
                State = MobActionState.CastSkill;
                if (animator != null)
                {
                    animator.Play(UnityHelper.EnumToString<AnimateType>(ability.AnimateType));
                }
                this.PlayAppendix(UnityHelper.EnumToString<AnimateType>(ability.AnimateType), true);
                this.ListSound.AddRange(MobHelper.TriggerUniqueSound(this.MobSourceOriginal, SoundTriggerType.Skill, ability.Data.AbilityID.ToString(), false, 1, control: this));
                MobHelper.TriggerUniqueVoice(MobSourceOriginal, VoiceTriggerType.Voice_SpecailSkill, 100, ability.AbilityID.ToString(), this.name, string.Empty, this);
            }
        }

        /// <summary>
        /// 临死体变身
        /// </summary>
        public void PlayVoiceWhenTempDestinyActive()
        {
            if (this.State != MobActionState.Die && this.State != MobActionState.Destroy)
            {
                MobHelper.TriggerUniqueVoice(this.MobSourceOriginal, VoiceTriggerType.Voice_TempDestinyReplace, 100);
            }
        }

        /// <summary>
        /// 初始化时态
        /// </summary>
        /// <param name="leadTurn"></param>
        public void InitStopData(int leadTurn)
        {
            // curLeadTurn counts down each turn while startLead is set; defendLeadTurn keeps the
            // start value for GetTurnPercent.
            curLeadTurn = leadTurn;
            defendLeadTurn = leadTurn;
            startLead = true;
            ShowNextAbility = true;
        }

        /// <summary>
        /// 是否能打断
        /// </summary>
        /// <returns></returns>
        public bool CheckCanStopSkill()
        {
            return canStop;
        }

        /// <summary>
        /// 打断技能
        /// </summary>
        public void StopCurrentSkill(bool startNextAbility = false, string gamerID = "", int mobId = 0, int abilityId = 0, int abilityLevel = 0, int stoneId = 0)
        {
            bool flag = true;
            // canStop is cleared first, so later interrupt checks fail until the next ability sets
            // it again.
            canStop = false;
            if (castingCDSkill || this.IsCastingAbility())
            {
                this.RemoveAllStatusByType(BattleStatusType.LastDebuff);
                this.RemoveAllStatusByType(BattleStatusType.LastBuff);
                // If the running ability refuses to stop, no next ability is started and the
                // interrupt delegate is not invoked.
                if (!this.StopAbility(true, true, true, gamerID, mobId, abilityId, abilityLevel, stoneId))
                {
                    flag = false;
                }
            }
            if (flag)
            {
                if (startNextAbility)
                {
                    this.EnterNextAbility();
                    OnDelegateInterruptSkill();
                    // Setting uiState to -1 makes the UI pick up the new state after the 15-turn
                    // lag.
                    uiState = -1;
                }
            }
        }

        // 用于战斗界面UI显示
        public float GetTurnPercent()
        {
            float val = 0;
            switch (castAbilityState)
            {
                case 0:
                case 1:
                    // Rest progress, e.g. 30 of 60 turns gives 0.5, capped at 1 once the rest is
                    // over.
                    val = CurTurnToNextSkill * 1.0f / NextSkillTurn;
                    if (val > 1)
                    {
                        val = 1;
                    }
                    break;
                case 2:
                case 3:
                    if (curLeadTurn > 0)
                    {
                        // Remaining wind-up fraction, falling toward 0, e.g. 10 of 40 turns left
                        // gives 0.25.
                        val = curLeadTurn * 1.0f / defendLeadTurn;
                        if (val < 0)
                        {
                            val = 0;
                        }
                    }
                    else
                    {
                        // With no wind-up turns left, the bar reads full.
                        val = 1;
                    }
                    break;
                case 4:
                    val = 1;
                    break;
                default:
                    break;

            }
            return val;
        }

        public int GetAbilityState()
        {
            return uiState;
        }

        /// <summary>
        /// 每个逻辑帧改变属性
        /// </summary>
        public override void ChangePropertyPerTurn()
        {
            base.ChangePropertyPerTurn();
            if (GameControl.Instance.state == GameState.Story)
            {
                return;
            }
            // While uiState differs, 15 turns, counting this one, pass before it catches up, and
            // during them the rest and wind-up counters do not advance.
            if (uiState != castAbilityState)
            {
                waitTurn++;
                if (waitTurn >= 15)
                {
                    uiState = castAbilityState;
                    waitTurn = 0;
                }
                return;
            }
            switch (castAbilityState)
            {
                case 0:
                case 1:
                    if (!LockAbility)
                    {
                        // LockAbility pauses the rest timer without resetting it.
                        CurTurnToNextSkill++;
                    }
                    break;
                case 2:
                case 3:
                    if (startLead)
                    {
                        curLeadTurn--;
                        if (curLeadTurn <= 0)
                        {
                            startLead = false;
                            curLeadTurn = 0;
                            // When the wind-up runs out, the next ability's rest begins; the cast
                            // itself was already started by Attack.
                            this.EnterNextAbility();
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        protected override void Attack()
        {
            switch (castAbilityState)
            {
                case 0: 
                case 1: 
                    // 休息中
                    if (ListAbilityInHPSteps.Count > 0)
                    {
                        // A rest length of 0 means the ability is never cast by timer, because the
                        // check needs a positive NextSkillTurn.
                        if (NextSkillTurn > 0 && CurTurnToNextSkill >= NextSkillTurn)
                        {
                            // Stops any leftover cast and clears canStop first; passing false
                            // keeps the current ability selected.
                            this.StopCurrentSkill(false);
                            // The wind-up flags are read before CastSkill so that they belong to
                            // the ability being cast.
                            bool hasLastCanStop = ListAbilityInHPSteps[curHPStepIndex][curCDAbilityIndex].HasLastCanStop;
                            bool hasLastNoStop = ListAbilityInHPSteps[curHPStepIndex][curCDAbilityIndex].HasLastNoStop;
                            this.CastSkill(ListAbilityInHPSteps[curHPStepIndex][curCDAbilityIndex]);
                            // The flags are checked in order, so an ability with both flags gets
                            // the interruptible wind-up, state 2.
                            if (!hasLastCanStop && !hasLastNoStop)
                            {
                                // nothing to do
                            }
                            else if (hasLastCanStop)
                            {
                                // 前摇且打断
                                canStop = true;
                                castAbilityState = 2;
                            }
                            else if (hasLastNoStop)
                            {
                                // 前摇且不能打断
                                canStop = false;
                                castAbilityState = 3;
                            }
                            // Marks the timed skill as running, so no basic attack happens until
                            // Move sees Idle.
                            castingCDSkill = true;
                        }
                        else
                        {
                            // Between timed casts the mob uses its normal attack unless a timed
                            // skill is still running.
                            if (!castingCDSkill)
                            {
                                base.Attack();
                            }
                        }
                    }
                    else
                    {
                        if (!castingCDSkill)
                        {
                            base.Attack();
                        }
                    }
                    break;
                case 2: 
                    // 前摇可打断，什么都不做
                    break;
                case 3: 
                    // 前摇不可打断，什么都不做
                    break;
                case 4: 
                    // 正在播技能
                    break;
                default:
                    break;
            }
        }

        protected override void DispatchAnimatorFinishEvent(string name)
        {
            base.DispatchAnimatorFinishEvent(name);
            // Any animation finishing while in state 4 ends the cast and starts the next ability's
            // rest.
            if (castAbilityState == 4)
            {
                this.EnterNextAbility();
            }
        }

        /// <summary>
        ///  显示怪物冒血
        /// </summary>
        /// <param name="hp"></param>
        protected override void ShowHudText(int hp, bool isCritical)
        {
            // Enemy-side mobs show enemy float text; every other category shows the player style.
            if (Category == FacadeCategoryEnum.Enemy)
            {
                roleHpFloatUp.ShowEnemy(hp, isCritical);
            }
            else
            {
                roleHpFloatUp.ShowPlayer(hp, isCritical);
            }

        }
    }
}
