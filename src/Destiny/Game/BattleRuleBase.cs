/*
 * Base for battle rules that are judged once per turn through IExecutable. Init stores the
 * condition, applies setup for some counter types and then calls ChildInit. Each Execute, once
 * loading has finished, calls DoPerTurn and then JudgeRule, which runs DoRule and latches
 * hasResult when CheckAmount finds the condition's target met. Subclasses extend it by overriding
 * ChildInit, DoPerTurn and DoRule, and several counters read here are filled through BattleCache
 * by those subclasses or by UI controllers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class BattleRuleBase : IExecutable
    {
        /// <summary>
        /// Set true once CheckAmount succeeds; nothing in this class sets it back to false.
        /// </summary>
        public bool hasResult;

        public BattleRuleCondition condition;

        public void Init(BattleRuleCondition pCondition)
        {
            this.condition = pCondition;
            switch (pCondition.CounterID)
            {
                case BattleRuleEnum.TimeOut:
                    // Number is scaled by TurnPerSeconds into a turn count; the TimeOut check
                    // fires when TimeTurn reaches 0.
                    BattleCache.GetInstance().TimeTurn = pCondition.Number * TurnManager.TurnPerSeconds;
                    BattleCache.GetInstance().TimeOutMode = 2;
                    break;
                case BattleRuleEnum.MultiScreen:
                case BattleRuleEnum.BothEnter:
                case BattleRuleEnum.TeleporterScreen:
                    // Screen rules open the top and bottom walls and store Number as StoryID;
                    // CheckAmount reports them met on the first judged turn.
                    UnitContainer.Instance.HideBottomWall();
                    UnitContainer.Instance.HideTopWall();
					BattleCache.GetInstance().StoryID = pCondition.Number;
                    break;
                default:
                    break;

            }
            // Runs last, so subclasses can read condition and the shared setup.
            this.ChildInit();
        }

        protected virtual void ChildInit()
        {
        }

        private void JudgeRule()
        {
            // After a result is latched, later turns skip DoRule and every check.
            if (this.hasResult)
            {
                return;
            }
            // DoRule runs before the check, so counts it raises this turn are judged on the same
            // turn.
            this.DoRule();
            if (this.CheckAmount())
            {
                hasResult = true;
            }
        }

        protected virtual void DoRule()
        {
        }

        private bool CheckAmount()
        {
            // This local shadows the field; only JudgeRule writes the field.
            bool hasResult = false;
            switch (condition.CounterID)
            {
                case BattleRuleEnum.EnemyDeadCount:
                    if (BattleCache.GetInstance().CurrentDeadMonsterAmount >= condition.Number)
                    {
                        hasResult = true;
                    }
                    break;
                case BattleRuleEnum.HeroDeadCount:
                    // Only judged in single battle mode; in any other mode this case stays false.
                    if (BattleCache.GetInstance().BattleMode == (int)BattleModeEnum.Single)
                        hasResult = this.CheckHero();
                    break;
                case BattleRuleEnum.NPCDeadCount:
                    // Parameter 0 needs every neutral unit gone; any other value is met by one
                    // death of the mob with that ID.
                    if (condition.Parameter == 0)
                    {
                        List<BaseController> listBaseNPC = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Neutral, true, false, false, false);
                        if (listBaseNPC != null && listBaseNPC.Count == 0)
                        {
                            hasResult = true;
                        }
                    }
                    else
                    {

                        int mobIdNum = Destiny.Framework.CollectionHelper.Get<int, int>(BattleCache.GetInstance().DicDeadMobIDAmount, condition.Parameter);
                        if (mobIdNum > 0)
                        {
                            hasResult = true;
                        }
                    }
                    break;
                case BattleRuleEnum.HeroNPCAllDead:
                    List<BaseController> listBaseHeroNPC = UnitContainer.Instance.GetControllerFromCategorys(new List<FacadeCategoryEnum> { FacadeCategoryEnum.Hero, FacadeCategoryEnum.Neutral }, false);
                    // Met when no hero or neutral unit remains; a null list is not met.
                    if (listBaseHeroNPC != null && listBaseHeroNPC.Count == 0)
                    {
                        hasResult = true;
                    }
                    break;

                case BattleRuleEnum.EnemyRunCount:
                    // Once enough enemies have run, every DefendController among the Item units is
                    // killed before the rule reports met; other Item controllers are skipped.
                    if (BattleCache.GetInstance().CurrentRunMonsterAmount >= condition.Number)
                    {
                        List<BaseController> listDefendRC = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Item);
                        int itemRCLen = listDefendRC.Count;
                        for (int i = 0; i < itemRCLen; i++)
                        {
                            DefendController dc = listDefendRC[i] as DefendController;
                            if (dc == null)
                            {
                                continue;
                            }
                            dc.Die(true, false);
                        }
                        hasResult = true;
                    }
                    break;
                case BattleRuleEnum.EnemyRunDeadCount:
                    // Escaped and killed enemies count together: 3 run plus 5 dead meets Number 8.
                    if (BattleCache.GetInstance().CurrentRunMonsterAmount + BattleCache.GetInstance().CurrentDeadMonsterAmount >= condition.Number)
                    {
                        hasResult = true;
                    }
                    break;
                // Both cases read the same run counter; BattleRuleRunTopUnit raises it for
                // whichever UnitType it watches.
                case BattleRuleEnum.EnemyRunTopCount:
                case BattleRuleEnum.NPCRunTopCount:
                    if (BattleCache.GetInstance().CurrentRunMonsterAmount >= condition.Number)
                    {
                        hasResult = true;
                    }
                    break;
                case BattleRuleEnum.EnemyAllDead:
                    // Not judged while a story plays.
                    if (GameControl.Instance.state == GameState.Story)
                    {
                        break;
                    }
                    List<BaseController> listBaseEnemy = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy);
                    int enemyLen = listBaseEnemy.Count;
                    int enemyCount = enemyLen;

                    // Enemies with DestDuration above 0 are not counted, so the rule can be met
                    // while they are still on the field.
                    for (int i = 0; i < enemyLen; i++)
                    {
                        if ((listBaseEnemy[i] as MobController).DestDuration > 0)
                        {
                            enemyCount--;
                        }
                    }
                    if (enemyCount <= 0)
                    {
                        hasResult = true;
                    }
                    break;
                case BattleRuleEnum.EnemyDeadCountByMobID:
                    {
                        int mobIDNum = Destiny.Framework.CollectionHelper.Get<int, int>(BattleCache.GetInstance().DicDeadMobIDAmount, condition.Parameter);
                        // Needs Number deaths of mob ID Parameter, unlike NPCDeadCount, which
                        // needs only one.
                        if (mobIDNum >= condition.Number)
                        {
                            hasResult = true;
                        }
                    }
                    break;
                case BattleRuleEnum.TimeOut:
                    // Only an exact 0 counts; Init's TimeOut case set the starting value.
                    if (BattleCache.GetInstance().TimeTurn == 0)
                    {
                        hasResult = true;
                    }
                    break;
                case BattleRuleEnum.StoryFinish:
                    if (StoryManager.Instance.CheckStoryFinish())
                    {
                        hasResult = true;
                    }

                    break;
                case BattleRuleEnum.NPCDialogue:
                    // Needs a special-rule count above 0, no story playing, and the hero anchor's
                    // MinPos at or below (StartScreen - 1) * WallRowSpace - 13; with StartScreen 1
                    // that bound is -13.
                    if (BattleCache.GetInstance().SpecialRuleCount > 0
                        && GameControl.Instance.state != GameState.Story
                        && GameControl.Instance.heroAnchor.MinPos <= (BattleCache.GetInstance().StartScreen - 1) * MapFactory.WallRowSpace - 13)
                    {
                        hasResult = true;
                    }
                    break;
                case BattleRuleEnum.PasswordImg:
                    if (BattleCache.GetInstance().SpecialRuleCount >= condition.Number)
                    {
                        hasResult = true;
                    }
                    break;
                // InputPasswordImg, ChargeScepter, UseScepter, HpUI and DropItem all compare the
                // shared RuleCorrectCount with Number; BattleRuleChargeScepterController and
                // BattleRuleDropItem are two of its writers.
                case BattleRuleEnum.InputPasswordImg:
                    if (BattleCache.GetInstance().RuleCorrectCount >= condition.Number)
                    {
                        hasResult = true;
                    }
                    break;
				case BattleRuleEnum.MagicCircle:
					if (BattleCache.GetInstance().SpecialRuleCount >= condition.Number)
					{
						hasResult = true;
					}
					break;
                case BattleRuleEnum.ChargeScepter:
                    if (BattleCache.GetInstance().RuleCorrectCount >= condition.Number)
                    {
                        hasResult = true;
                    }
                    break;
                case BattleRuleEnum.UseScepter:
                    if (BattleCache.GetInstance().RuleCorrectCount >= condition.Number)
                    {
                        hasResult = true;
                    }
                    break;
                case BattleRuleEnum.HpUI:
                    if (BattleCache.GetInstance().RuleCorrectCount >= condition.Number)
                    {
                        hasResult = true;
                    }
                    break;
				case BattleRuleEnum.SpecialRuleCount:
					if (BattleCache.GetInstance().SpecialRuleCount >= condition.Number)
					{
						hasResult = true;
					}
					break;
                case BattleRuleEnum.DropItem:
                    if (BattleCache.GetInstance().RuleCorrectCount >= condition.Number)
                    {
                        hasResult = true;
                    }
                    break;
                case BattleRuleEnum.MultiScreen:
                case BattleRuleEnum.BothEnter:
                case BattleRuleEnum.TeleporterScreen:
                    // Screen rules have no count to reach and are met on their first check.
                    hasResult = true;
                    break;
                // Counter types not listed never produce a result here.
                default:
                    break;
            }
            return hasResult;
        }

        private bool CheckHero()
        {

            List<BaseController> listBase = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);
            // Parameter 0 is met when no hero remains at all.
            if (condition.Parameter == 0)
            {
                if (listBase.Count == 0)
                {
                    return true;
                }
            }
            else
            {
                //因为可以复活, 所以只需要查单位是否存在
                int amt = listBase.Count;
                MobController mb;
                // Any hero with mob ID Parameter makes the check fail at once; if none has it, the
                // rule is met.
                for (int i = 0; i < amt; i++)
                {
                    mb = listBase[i] as MobController;
                    if (mb.MobModel.mobID == condition.Parameter)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        protected virtual void DoPerTurn()
        {
        }

        #region IExecutable Members
        private bool pausing = false;
        public bool IsPauseWhenGamePause
        {
            get
            {
                return this.pausing;
            }
            set
            {
                this.pausing = value;
            }
        }

        public void Pause()
        {
        }

        public void Execute(int turn)
        {
            // Turns before loading finishes are skipped entirely, DoPerTurn included.
            if (!GameControl.Instance.LoadFinished)
            {
                return;
            }
            // DoPerTurn keeps running after a result is latched; only JudgeRule stops.
            this.DoPerTurn();
            this.JudgeRule();
        }

        public void TimeScale(float t)
        {

        }
        #endregion
    }
}
