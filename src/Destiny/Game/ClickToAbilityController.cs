/*
 * Click-triggered abilities. SetParams reads ability ids and their levels from the two parameter
 * lists. Each click made while CanCastAbility is set casts one randomly chosen ability as the
 * local gamer's unit and then clears the flag. KillEnemyToEnergyController sets that flag after
 * enough monster deaths and drives an Animator state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Tools;

namespace Destiny.Game
{
    /// <summary>
    /// 点击可引动技能（指定关卡，一定概率）如向日葵
    /// </summary>
	public class ClickToAbilityController : ClickBaseController 
	{
        /// <summary>
        /// 是否能引动技能(条件限制)
        /// </summary>
        protected bool CanCastAbility;

        private List<int> listAbility;
        private List<int> listLevel;
		public ClickToAbilityController()
		{
		}

        /// <summary>
        /// Every entry of listParams must parse as an int id. listLevel gets one entry per id, and
        /// a missing or empty entry in listParams2 counts as level 1; empty entries are also
        /// rewritten to "1" in place.
        /// </summary>
        public override void SetParams(string strPara, string strPara2)
        {
            base.SetParams(strPara, strPara2);
            listAbility = new List<int>();
            int count = listParams.Count;
            for (int i = 0; i < count; i++)
            {
                listAbility.Add(int.Parse(listParams[i]));
            }
            listLevel = new List<int>();
            for (int i = 0; i < count; i++)
            {
                if (listParams2.Count <= i)
                {
                    listLevel.Add(1);
                    continue;
                }
                if (string.IsNullOrEmpty(listParams2[i]))
                {
                    listParams2[i] = "1";
                }
                listLevel.Add(int.Parse(listParams2[i]));
            }
        }

        protected override void DoClick()
        {
            if (!CanCastAbility)
            {   return;    }

            int ability=MathHelper.GetRandom(0, listAbility.Count - 1);
            int id = listAbility[ability];
            int level = 1;
            if (listLevel.Count > ability)
            {
                level = listLevel[ability];
            }

            AbilitySource source = SourceCache<AbilitySource>.GetSource(id);
            //假的BattleActionInstance
            BattleActionInstance instance = new BattleActionInstance();
            // The caster is the local gamer's unit. The ability source picks the targets using
            // that unit's AttackRange attribute scaled by 0.01.
            instance.CasterUnit = UnitContainer.Instance.DictDestinyUnit[LocalCache.Gamer.GamerID];
            instance.CastAbility = new BattleAbility(source.AbilityID);
            instance.CastAbility.SetLevel(level);

            List<MobController> targetList = BattleAbilityHelper.GetTargetsByAbilitySource(source,
                instance.CasterUnit, instance.CasterUnit.MobModel.GetAttribute(AttributeType.AttackRange) * 0.01f, true);
            instance.TargetList = targetList;

            // Triggers on the built instance with no trigger type. FinishClick then clears the
            // flag, so one charge gives one cast.
            instance.CastAbility.Trigger(instance.CasterUnit, instance, BattleTriggerType.None, targetList);
            FinishClick();
        }
        /// <summary>
        /// 点击结束
        /// </summary>
        protected virtual void FinishClick()
        {
            CanCastAbility = false;
		}
	}

    /// <summary>
    ///  击杀敌人量可触发技能，点击触发技能(破城之战 命运)
    /// </summary>
    public class KillEnemyToEnergyController : ClickToAbilityController
    {
        /// <summary>
        /// 满能量
        /// </summary>
        private const int FullEnergy=10;
        /// <summary>
        /// 已有能量
        /// </summary>
        private int energy=0;
        /// <summary>
        /// 死敌量
        /// </summary>
        private int enemyDeadCount = 0;
        public Animator animator;

        void Start()
        {
            energy = 0;
            // Kills made before Start give no energy.
            enemyDeadCount = BattleCache.GetInstance().CurrentDeadMonsterAmount;
        }

        protected override void Do(int turn)
        {
            base.Do(turn);
            // Energy is the number of kills since the baseline. Reaching 10 arms the click, moves
            // the baseline and sets Animator state 1. While the click is armed, new kills only
            // move the baseline and do not count toward the next charge.
            if (enemyDeadCount < BattleCache.GetInstance().CurrentDeadMonsterAmount)
            {
                if (CanCastAbility)
                { 
                    enemyDeadCount = BattleCache.GetInstance().CurrentDeadMonsterAmount;
                    return;
                }
                energy =BattleCache.GetInstance().CurrentDeadMonsterAmount-enemyDeadCount;

                if (energy >= FullEnergy)
                {
                    CanCastAbility = true;
                    enemyDeadCount = BattleCache.GetInstance().CurrentDeadMonsterAmount;
                    animator.SetInteger("state",1);
                }
            }
        }

        protected override void FinishClick()
        {
            base.FinishClick();
            energy = 0;
            // Animator state 2 follows a cast, and energy then counts from the last baseline.
            animator.SetInteger("state",2);
        }
    }
}
