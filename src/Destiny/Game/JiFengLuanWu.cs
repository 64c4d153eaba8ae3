/*
 * Runs a timed physical attack sequence. After a starting effect and a delay, the caster is hidden
 * and given the statusIDNoAction status, and up to three hits of rising damage are dealt to
 * targets. The caster is then shown again with a special animation and a speed status before the
 * object destroys itself. Execute calls SwitchState and then increments curTurn, and each phase
 * resets curTurn on entry, so every wait counts from the phase change. The sequence stops early
 * when the caster dies, has a skill cast pending or running, or the story checks trip.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class JiFengLuanWu : BaseAbilityEffectMono
    {
        private const int statusIDInvincible = 8;       //无敌状态ID  
        private const int statusIDNoAction = 117;       //不可移动状态ID
        private const int statusIDSpeedUp = 461;        //增加攻速状态ID
        private const float range = 10;     //搜敌范围
        private const int startEffectTurn = 0;     //开始播放特效的回合
        private const int hideTurn = 35;     //隐藏模型的回合
        private const float abilitySeconds = 2;     //技能总持续时间
        /// <summary>
        /// Hits come every damageStepTurn turns within state 2.
        /// </summary>
        private const int damageStepTurn = 7;     //伤害变化的周期
        private const DamageType damageType = DamageType.Physical;      //伤害类型

        private Transform myTransform;
        private BattleDamage battleDamage;      //伤害
        private int abilityTurn;        //技能时间
        private int curTurn;        //当前回合
        private int damageCount;    //伤害计数  
        private int damageTurn;     //应用伤害的回合
        private int totalDamage;

        private int curDamage;          //当前应用的伤害
        private int statusLevel;        //状态等级 
        private int state;      //状态值 0开始播放特效，1技能准备，2开始技能，3技能结束

        private bool dying;
        
        public override void init()
        {
            base.init();

            if (CheckUnit())
                return;

            myTransform = transform;
            if (targets == null || targets.Count == 0 || targets[0] == null)
                myTransform.position = ActionInstance.CasterUnit.transform.position;
            else
                myTransform.position = targets[0].transform.position;
            state = 0;

            //按照伤害次数进行控制，不再使用回合数控制
            damageCount = 0;
            
            damageTurn = 0;
            // Two seconds in turns, which bounds state 2 and also the wait in state 3; at 10 turns
            // per second this is 20.
            abilityTurn = (int)(abilitySeconds * TurnManager.TurnPerSeconds);
            totalDamage = 0;

            //法术信息
            statusLevel = 1;
            if (ActionInstance.CastAbility != null)
                statusLevel = ActionInstance.CastAbility.Level;

            //伤害信息
            battleDamage = ActionInstance.CasterUnit.MobModel.CastAttack(DamageType.Physical);
            battleDamage.Type = DamageType.Physical;
            if (ActionInstance.CastAbility != null)
                battleDamage.Damage = System.Convert.ToInt32(battleDamage.Damage * ActionInstance.CastAbility.Data.DamageRadio);
            // The ability-scaled damage is taken as Para2 percent plus a flat Para1: a base of 300
            // with Para2 120 and Para1 10 gives 370. curDamage starts from this value and grows
            // per hit.
            battleDamage.Damage = Mathf.RoundToInt(battleDamage.Damage * Para2 * 0.01f + Para1);
            curDamage = battleDamage.Damage;
            // ApplyDamageByTurn writes each hit's value into ActionInstance.damage before calling
            // ApplyDamage.
            ActionInstance.damage = battleDamage;

            dying = false;
        }

        public override void Execute(int turn)
        {
            base.Execute(turn);

            SwitchState();

            curTurn++;
        }

        private void SwitchState()
        {
            if (dying)
                return;

            //没有施法者了，一般是死了
            if (ActionInstance.CasterUnit == null || ActionInstance.CasterUnit.State == MobActionState.Die || ActionInstance.CasterUnit.State == MobActionState.Destroy)
            {
                // Destroyed without setting dying and without showing the model.
                Destroy(this.gameObject);
                return;
            }

            //检测是否允许继续施放
            if (ActionInstance.CasterUnit.IsCastingSkill || ActionInstance.CasterUnit.needCastSkill || ActionInstance.CasterUnit.needCastSkillSync ||
                GameControl.Instance.state == GameState.Story || StoryManager.Instance.CheckStoryFinish())
            {
                // Showing the model first undoes HideMob if the interruption comes after state 1.
                ActionInstance.CasterUnit.ShowModel();
                Destroy(this.gameObject);
                dying = true;
                return;
            }
            
            switch (state)
            {
                case 0:
                    // startEffectTurn is 0, so this fires on the first Execute. The reset to 0
                    // followed by the increment in Execute means state 1 counts from 1.
                    if (curTurn >= startEffectTurn)
                    {
                        PlayEffect();
                        curTurn = 0;
                        state = 1;
                    }
                    break;
                case 1:
                    // The caster is hidden once curTurn reaches hideTurn, 35 turns after the
                    // effect starts.
                    if (curTurn >= hideTurn)
                    {
                        HideMob();
                        ToInvincibleNoAction();
                        curTurn = 0;
                        state = 2;
                    }
                    break;
                case 2:
                    //超过总回合数结束技能
                    if (curTurn >= abilityTurn)
                    {
                        // Destroy is deferred to the end of the frame, so ShowMob and AddSpeedUp
                        // still run.
                        Destroy(this.gameObject);
                        ShowMob();
                        AddSpeedUp();
                        curTurn = 0;
                        state = 5;
                    }
                    //按照技能持续时间，切割分块
                    else if (curTurn >= damageTurn + damageStepTurn * damageCount)
                    {
                        // damageTurn is 0, so hits land at curTurn 1 (the first turn after entry),
                        // 7 and 14. At 21, with damageCount at 3, the caster is shown and state 3
                        // begins. If abilityTurn is 21 or less, the first branch ends the phase
                        // before that; for example, 20 turns stops right after the third hit.
                        if (damageCount < 3)
                            ApplyDamageByTurn();
                        else
                        {
                            ShowMob();
                            AddSpeedUp();
                            state = 3;
                            curTurn = 0;
                        }
                    }
                    break;
                case 3:
                    // State 3 waits a further abilityTurn turns after the caster reappears. State
                    // 5 matches no case, so nothing runs until the object is gone.
                    if (curTurn >= abilityTurn)
                    {
                        Destroy(this.gameObject);
                        curTurn = 0;
                        state = 5;
                    }
                    break;
            }
        }

        private void PlayStartEffect()
        {
        }

        private void ToInvincibleNoAction()
        {
            if (ActionInstance.CasterUnit == null)
                return;

            // The status lasts abilityTurn turns, the same length as state 2.
            BattleStatus status = StatusFactory.CreateStatus(statusIDNoAction, abilityTurn, battleDamage, ActionInstance, ActionInstance.CasterUnit, 0, 0, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.AbilityID : 0, 
                ActionInstance.CastAbility != null ? ActionInstance.CastAbility.StoneID : 0, statusLevel);
            BattleStatusHelper.AddStatus(ActionInstance, ActionInstance.CasterUnit, ActionInstance.CasterUnit, status, status.Duration);
        }

        private void HideMob()
        {
            if (ActionInstance.CasterUnit == null)
                return;

            ActionInstance.CasterUnit.HideModel();
        }

        private void AddSpeedUp()
        {
            if (ActionInstance.CasterUnit == null)
                return;

            // Lasts a fixed 150 turns.
            BattleStatus status = StatusFactory.CreateStatus(statusIDSpeedUp, 150, battleDamage, ActionInstance, ActionInstance.CasterUnit, 1, 0, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.AbilityID : 0,
                ActionInstance.CastAbility != null ? ActionInstance.CastAbility.StoneID : 0, statusLevel);
            BattleStatusHelper.AddStatus(ActionInstance, ActionInstance.CasterUnit, ActionInstance.CasterUnit, status, status.Duration);
        }

        #region 攻击相关接口

        private void PlayEffect()
        {
            // Parented to myTransform with a length of 69 turns.
            Transform trans = EffectFactory.CreateEffect(BattleEffectShowType.Effect, Vector3.zero, "Region1/Battle/Effect/skills/H_10_skill02", 0, 69, 1f, myTransform);
        }

        private void ShowMob()
        {
            ActionInstance.CasterUnit.ShowModel();
            ActionInstance.CasterUnit.PlaySpecialAnimation(UnityHelper.EnumToString<AnimateType>(AnimateType.Skill03), true, MobActionState.SpecialAnimate);
        }

        private void ApplyDamageByTurn()
        {
            // Incremented first, so the first hit sees 1 and keeps the initial curDamage.
            damageCount++;

            //最后一段伤害必须在攻击敌人面前来做
            if (damageCount == 5)
            {
                SelectEnemys.ApplyBattleEffect(ActionInstance, targets, new List<string>() { range.ToString(), "1", null, "0" ,"0"});       //最后一次打攻击当前的目标
                ActionInstance.damage.Damage = Mathf.RoundToInt(totalDamage * Para4 * 0.01f);
                GameControl.Instance.CameraShake(0.15f, 0, 1, 2);
            }
            else if (damageCount > 1)
            {
                // Returning here skips the damage, but the hit is already counted in damageCount.
                if (targets == null || targets.Count == 0 || targets[0] == null)
                    return;

                // Each hit from the second on multiplies the previous value by 1 + Para3 percent:
                // 370 with Para3 20 gives 444, then 533 after rounding 532.8.
                curDamage = Mathf.RoundToInt(curDamage * (1 + Para3 * 0.01f));         //第二回合开始增加伤害
                ActionInstance.damage.Damage = curDamage;
            }
            // totalDamage sums each hit's curDamage.
            totalDamage += curDamage;      //累计总伤害

            ApplyDamage.ApplyBattleEffect(ActionInstance, targets, new List<string>() { UnityHelper.EnumToString<DamageType>(DamageType.Physical), Para1.ToString(), Para2.ToString(), "0", "1" });

            //播放受击特效
            int count = targets != null ? targets.Count : 0;
            for (int i = 0; i < count; i++)
            {
                if (targets[i] == null || targets[i] as MobController == null)
                    continue;

                Vector3 pos = targets[i].transform.position;
                // The hit effect appears only for targets with a TransformTakeAttack, at that
                // transform's position.
                if (targets[i].TransformTakeAttack != null)
                {
                    pos = targets[i].TransformTakeAttack.position;
                    EffectFactory.CreateEffect(BattleEffectShowType.Effect, pos, "Region1/Battle/Effect/new/C_E_1", 0, 15);
                }
            }
        }
        #endregion
    }
}
