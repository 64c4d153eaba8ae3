/*
 * Runs a toxic cloud that starts on the first target, or on the caster when there is none, and
 * drifts back toward the caster over a fixed number of turns. Once per second it gives each newly
 * reached unit a status carrying the caster's toxic damage. init fixes the position, step length,
 * status data and damage, and Start attaches the looping visual. Execute then drives the pulses
 * and movement each turn until curTurn reaches durationTurn, when the object destroys itself.
 * listUsed persists across pulses, so a given unit name is hit at most once per cloud.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 翡翠迷雾脚本
    /// </summary>
    public class FeiCuiMiWu : BaseAbilityEffectMono
    {
        /// <summary>
        /// duration is in seconds; durationTurn converts it to turns.
        /// </summary>
        private const float duration = 8;       //持续时间
        private const float range = 10;     //搜敌范围
        private const DamageType damageType = DamageType.Toxic;     //伤害类型

        private int statusID;        //状态ID
        private int statusDuration;
        private BattleDamage battleDamage;      //伤害
        private int statusLevel;        //法术等级
        private List<string> listUsed;      //发放过的

        private Transform myTransform;
        private int durationTurn;       //持续时间，回合为单位
        private float moveDistancePF;       //每回合移动距离
        private int curTurn;        //当前回合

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
            myTransform.localScale = Vector3.one;
            listUsed = new List<string>();
            // With TurnPerSeconds of 10, the 8 second duration becomes 80 turns.
            durationTurn = (int)(duration * TurnManager.TurnPerSeconds);
            // The step is the initial distance to the caster split over all turns, so a caster
            // that stays put is reached about when the cloud expires. For example, 12 units over
            // 80 turns gives 0.15 per turn, and a zero distance gives a zero step.
            moveDistancePF = (ActionInstance.CasterUnit.transform.position - myTransform.position).magnitude / durationTurn;
            curTurn = 0;

            //法术信息
            statusID = (int)Para1;
            // Para2 is a status duration in seconds; SleepToDest multiplies it by TurnPerSeconds.
            statusDuration = (int)Para2;
            statusLevel = 1;
            if (ActionInstance.CastAbility != null)
                statusLevel = ActionInstance.CastAbility.Level;

            //伤害信息
            battleDamage = ActionInstance.CasterUnit.MobModel.CastAttack(DamageType.Toxic);
            battleDamage.Type = DamageType.Toxic;
            // Convert.ToInt32 rounds to the nearest integer instead of truncating. This scaling is
            // skipped when no ability is attached, leaving the raw toxic attack.
            if(ActionInstance.CastAbility!= null)
                battleDamage.Damage = System.Convert.ToInt32(battleDamage.Damage * ActionInstance.CastAbility.Data.DamageRadio);
        }

        private void Start()
        {
            // The effect is parented to myTransform with durationTurn as its length, so it follows
            // the cloud as MoveToCaster shifts it.
            Transform trans = EffectFactory.CreateEffect(BattleEffectShowType.BeginLoopEnd, Vector3.zero, "Region1/Battle/Effect/skills/H_26_skill_all", 0, durationTurn, myTransform.localScale.x, myTransform);
        }

        public override void Execute(int turn)
        {
            // The end check comes before any work, so the last pulse and move happen at curTurn
            // durationTurn - 1.
            base.Execute(turn);

            //回合数结束
            if (curTurn >= durationTurn)
            {
                Destroy(this.gameObject);
                return;
            }

            //每1s周期进行一次处理
            if (curTurn % TurnManager.TurnPerSeconds == 0)
            {
                // Runs at curTurn 0, TurnPerSeconds, twice that and so on. At 10 turns per second
                // over 80 turns, that is turns 0 to 70: eight pulses.
                SelectDest();
                SleepToDest();
            }

            //移动
            MoveToCaster();

            curTurn++;
        }

        private void SelectDest()
        {
            // targets is reused as the list of new victims for this pulse only; a cast with no
            // target list gets its own.
            if (targets != null)
                targets.Clear();
            else
                targets = new List<MobController>();
            // Units of the caster's target categories are cast to MobController with as, so a
            // controller of another type enters listMob as null before TargetListFilter runs.
            List<BaseController> listTemp = UnitContainer.Instance.GetControllerFromCategorys(ActionInstance.CasterUnit.listTargetCategory);
            List<MobController> listMob = new List<MobController>();
            listTemp.ForEach((BaseController a) => listMob.Add(a as MobController));
            TargetHelper.TargetListFilter(listMob);

            for (int i = 0, max = listMob.Count; i < max; i++)
            {
                // The search radius is the literal 5, not the range constant. Units are matched
                // against listUsed by GameObject name, so two units with the same name count as
                // one.
                if (TargetHelper.GetDistanceInBoundaryY(listMob[i].transform.position, myTransform.position) <= 5f && !listUsed.Contains(listMob[i].name))
                {
                    targets.Add(listMob[i]);
                    listUsed.Add(listMob[i].name);
                }
            }
        }

        private void SleepToDest()
        {
            for (int i = targets.Count, max = 0; max < i; max++)
            {
                // CastAbility may be absent, as in the damage setup in init.
                BattleStatus status = StatusFactory.CreateStatus(statusID, statusDuration * TurnManager.TurnPerSeconds, battleDamage, ActionInstance, targets[max], 0, 0, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.AbilityID : default, ActionInstance.CastAbility != null ? ActionInstance.CastAbility.StoneID : default, statusLevel);
                // Each new victim gets its own status instance, built from the shared battleDamage
                // and statusLevel, lasting statusDuration seconds in turns.
                BattleStatusHelper.AddStatus(ActionInstance, ActionInstance.CasterUnit, targets[max], status, status.Duration);

            }
        }

        private void MoveToCaster()
        {
            if (ActionInstance.CasterUnit == null)
                return;

            // Heads toward the caster's current position, not its position at init, by the fixed
            // per-turn step. normalized of a zero vector is zero, so the cloud stops once it sits
            // on the caster.
            Vector3 velocity = (ActionInstance.CasterUnit.transform.position - myTransform.position).normalized * moveDistancePF;      //m/frame
            myTransform.position = myTransform.position + velocity;
        }
    }
}
