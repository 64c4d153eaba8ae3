/*
 * Decides a battle's outcome from registered win and lose rules and from unit counts, then runs
 * the finish sequence. Init must run first because it creates the rule lists that AddWinBattleRule
 * and AddLoseBattleRule fill and that Clear later unregisters and nulls. Check is called
 * repeatedly: while no result exists it evaluates rules and sets isWin and hasResult, and on later
 * calls it counts up to finishWaitTurn before calling Win, Lose or Draw. Those three set a done
 * flag and run BattleFinish, after which Check does nothing. Some battle types bypass the delay
 * and exit at once, and GetHPData writes unit health and rage ratios into the cached battle
 * result.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using Destiny.Mijing;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using System.Linq;

    /// <summary>
    /// 战斗胜负规则管理器
    /// </summary>
    public class BattleRuleManager
    {
        /// <summary>
        /// 战斗胜利或失败后，延迟显示战斗结果界面的时间（回合数）。
        /// </summary>
        private const int finishWaitTurn = 30;
        /// <summary>
        /// 延迟多少回合以后进入下个场景。由于服务器预留了进入场景后的等待时间，因此实际等待时间会再次延长此时间。
        /// </summary>
        private int readyNextBattleWaitTurn = 30;
        /// <summary>
        /// 胜利规则列表。
        /// </summary>
        private List<BattleRuleBase> listWinBattleRule;
        /// <summary>
        /// 失败规则列表。
        /// </summary>
        private List<BattleRuleBase> listLoseBattleRule;
        /// <summary>
        /// 是否已经获得胜负结果。
        /// </summary>
        private bool hasResult = false;
        /// <summary>
        /// 胜负（1=胜利；-1=失败）。
        /// </summary>
        public int isWin = 0;
        /// <summary>
        /// 延迟计数器（回合数）
        /// </summary>
        private int curFinishTurn = 0;
        /// <summary>
        /// 是否已经执行了胜利。
        /// </summary>
        private bool doneWin =false;
        /// <summary>
        /// 是否已经执行了失败。
        /// </summary>
        private bool doneLose= false;
        /// <summary>
        /// 是否已经执行了平局。
        /// </summary>
        private bool doneDraw = false;
        /// <summary>
        /// 记录进入下一场战斗的延迟时间。
        /// </summary>
        private int readyNextBattleTurn = 0;
        /// <summary>
        /// 单例
        /// </summary>
        public static BattleRuleManager Instance = new BattleRuleManager();

        /// <summary>
        /// While true, Check returns at once; Check sets it back to false when it records a win.
        /// </summary>
        public bool winStory = false;

        /// <summary>
        /// While true, Check returns at once; Check sets it back to false when it records a loss or
        /// a draw.
        /// </summary>
        public bool loseStory = false;

        /// <summary>
        /// Loop bound shared by Check and Clear, which both overwrite it.
        /// </summary>
        private int len;

        /// <summary>
        /// Loop index shared by Check and Clear, which both overwrite it.
        /// </summary>
        private int i;
        /// <summary>
        /// Prevents a default instance of the <see cref="BattleRuleManager"/> class from being created.
        /// </summary>
        private BattleRuleManager()
        {
            return;
        }
        /// <summary>
        /// 初始化成败规则管理器
        /// </summary>
        public void Init()
        {
            // The lists are created here, so rules can be added only after this call;
            // curFinishTurn, winStory and loseStory keep their values.
            this.hasResult = false;
            this.listWinBattleRule = new List<BattleRuleBase>();
            this.listLoseBattleRule = new List<BattleRuleBase>();
            this.isWin = 0;
            this.doneWin = false;
            this.doneLose = false;
            this.doneDraw = false;
            this.readyNextBattleTurn = 0;
            BattleCache.GetInstance().StoryID = 0;
        }
        /// <summary>
        /// 增加成败规则。
        /// </summary>
        /// <param name="rule">成败规则。</param>
        public void AddWinBattleRule(BattleRuleBase rule)
        {
            // The flag is only set here, never cleared, so it stays set for the rest of the
            // battle.
            if (rule.condition.CounterID == BattleRuleEnum.StoryFinish)
            {
                BattleCache.GetInstance().hasStoryFinishRule = true;
            }
            this.listWinBattleRule.Add(rule);
            // Besides being listed for Check, the rule is registered with the core executor; Clear
            // removes it again.
            GameControl.Instance.CoreExecutor.AddExecutable(rule, false);
        }
        /// <summary>
        /// 增加成败规则。
        /// </summary>
        /// <param name="rule">成败规则。</param>
        public void AddLoseBattleRule(BattleRuleBase rule)
        {
            this.listLoseBattleRule.Add(rule);
            GameControl.Instance.CoreExecutor.AddExecutable(rule, false);
        }
        /// <summary>
        /// 检查胜负情况。
        /// </summary>
        public void Check()
        {
            // Once Win, Lose or Draw has run, or an immediate exit set doneWin or doneLose, Check
            // is a no-op until Init.
            if (this.doneLose || this.doneWin || this.doneDraw)
            {
                return;
            }
            if (this.winStory)
            {
                return;
            }
            if (this.loseStory)
            {
                return;
            }
            // Phase two: the outcome is known and each further call counts toward the finish
            // delay.
            if (this.hasResult)//已经获得了胜负结果
            {
                if (this.isWin == 1)//胜利
                {
                    // With a following battle, NextBattle runs on every call instead of Win, so
                    // the result screen delay is not counted.
                    if (BattleCache.GetInstance().HasNextBattle)
                    {
                        this.NextBattle();
                    }
                    else if (BattleCache.GetInstance().LastDieVoice == string.Empty || !SoundManager.Instance.CheckUnique(BattleCache.GetInstance().LastDieVoice))
                    {
                        this.curFinishTurn++;
                        if (curFinishTurn >= finishWaitTurn)
                        {
                            this.curFinishTurn = 0;
                            this.Win();
                        }
                    }
                } 
                else if (this.isWin == -1)//失败
                {
                    // Same gating as the win branch: counting waits on the last death voice, then
                    // Lose runs on the 30th counted call.
                    if (BattleCache.GetInstance().LastDieVoice ==string.Empty || !SoundManager.Instance.CheckUnique(BattleCache.GetInstance().LastDieVoice))
                    {
                        this.curFinishTurn++;
                        if (curFinishTurn >= finishWaitTurn)
                        {
                            this.curFinishTurn = 0;
                            this.Lose();
                        }
                    }
                }
                else if (this.isWin == 2)//平局
                {
                    // A draw is not gated on any voice and finishes after 30 calls.
                    this.curFinishTurn++;
                    if (curFinishTurn >= finishWaitTurn)
                    {
                        this.curFinishTurn = 0;
                        this.Draw();
                    }
                }
            }
            else//没有得到胜负结果
            {
                int winNum = 0;
                int drawNum = 0;

                // This unit-count judgement applies only when BattleMode, TimeOutMode and TimeTurn
                // are all 0; otherwise only the rule lists decide.
                if(BattleCache.GetInstance().BattleMode == 0 && BattleCache.GetInstance().TimeOutMode == 0 && BattleCache.GetInstance().TimeTurn == 0)
                {
                    // Non-summoned mobs left after TargetListFilter are counted by their original
                    // camp. With 3 non-enemy units and 2 enemies winNum becomes 1; with 2 and 3
                    // drawNum becomes 1, which feeds the lose check below; a tie sets a draw at
                    // once.
                    if (LocalCache.BattleMode == BattleModeEnum.Multiple)
                    {
                        int winCount = 0;
                        int loseCount = 0;

                        List<BaseController> listController = UnitContainer.Instance.GetControllerAllMob();
                        List<MobController> listMob = new List<MobController>();
                        listController.ForEach(a =>
                        {
                            if (a is MobController)
                            {
                                listMob.Add(a as MobController);
                            }
                        });
                        TargetHelper.TargetListFilter(listMob);

                        this.len = listMob.Count;
                        for (this.i = 0; this.i < this.len; this.i++)
                        {
                            if (listMob[this.i].IsSummon)
                            {
                                continue;
                            }
                            if (listMob[this.i].OriginalCategory == FacadeCategoryEnum.Enemy)
                            {
                                loseCount++;
                            }
                            else
                            {
                                winCount++;
                            }
                        }
                        if (winCount > loseCount)
                        {
                            winNum++;
                        }
                        else if(winCount < loseCount)
                        {
                            drawNum++;
                        }
                        else
                        {
                            this.loseStory = false;
                            this.isWin = 2;
                            this.hasResult = true;
                            return;
                        }
                    }
                    else
                    {
                        // Outside multiple mode this branch adds 1 to drawNum, so the lose check
                        // below always finds a result.
                        drawNum++;
                    }
                }
                
                // Win check: winNum plus the number of satisfied win rules must reach the rule
                // count, or winNum alone must be positive. With 3 rules and 2 satisfied nothing
                // happens yet; with no win rules at all the test passes whenever drawNum is 0.
                int winState = 0;

                #region 如果没有失败，就是胜利
                if (drawNum <= 0)
                {
                    winState = winNum;
                    this.len = this.listWinBattleRule.Count;
                    for (this.i = 0; this.i < this.len; this.i++)
                    {
                        if (this.listWinBattleRule[this.i].hasResult)
                        {
                            winState++;
                        }
                    }
                    if (winState >= this.len || winNum > 0)
                    {
                        this.isWin = 1;
                        // In PVP battles where the local group is not 1, the result is inverted so
                        // it is seen from that player's side.
                        if (BattleCache.GetInstance().IsPVP && BattleCache.GetInstance().MyGroup != 1)
                        {
                            this.isWin = -1;
                        }
                        else if (BattleCache.GetInstance().IsPVPData && BattleCache.GetInstance().MyGroup != 1)
                        {
                            this.isWin = -1;
                        }
                        this.hasResult = true;
                        winStory = false;

                        // These battle types skip the delayed Win and exit at once. If the town
                        // cannot be left, the result is undone and the next Check tries again.
                        if (BattleCache.GetInstance().isNoBattleMode || BattleCache.GetInstance().BattleInfo.Type == BattleType.NPCGuard || !BattleCache.GetInstance().ShowBattleResultUI)
                        {
                            if( !BattleCache.GetInstance().CanLeaveTown)
                            {
                                this.isWin = 0;
                                this.hasResult = false;
                                return;
                            }
                                BattleCache.GetInstance().battleResult.Status = BattleResultStatus.Win;
                                BattleCache.GetInstance().battleResult.RandomSeed = MathHelper.GetRandom(0, 10000);
                                this.doneWin = true;
                                GameControl.Instance.state = GameState.Story;
                                GameControl.Instance.ExitGame();
                            
                        }

                        // Returning here means lose rules are not looked at in the same call once
                        // a win is found.
                        return;
                    }
                }
                #endregion
                // Loss needs just one satisfied lose rule or a positive drawNum, unlike the win
                // check, which needs every win rule.
                winState = drawNum;
                this.len = this.listLoseBattleRule.Count;
                for (this.i = 0; this.i < this.len; this.i++)
                {
                    if (this.listLoseBattleRule[this.i].hasResult)
                    {
                        winState++;
                    }
                }
                if (winState > 0)
                {
                    this.loseStory = false;
                    this.isWin = -1;
                    if (BattleCache.GetInstance().IsPVP && BattleCache.GetInstance().MyGroup != 1)
                    {
                        this.isWin = 1;
                    }
                    else if (BattleCache.GetInstance().IsPVPData && BattleCache.GetInstance().MyGroup != 1)
                    {
                        this.isWin = 1;
                    }
                    this.hasResult = true;

                    // NPC guard battles always exit at once. In MiJing battles the monster tagged
                    // for this battle decides: InheritScore true keeps the delayed Lose path,
                    // false exits at once. An unknown tag uses a new MiJingMonster instead of
                    // null.
                    bool isVoidResult = BattleCache.GetInstance().BattleInfo.Type == BattleType.NPCGuard;
                    if (BattleCache.GetInstance().BattleInfo.Type == BattleType.MiJingBattle)
                    {
                        string monsterTag = BattleCache.GetInstance().BattleInfo.Var.MiJingMonsterTag;
                        MiJingMonster mijingMonster = (MiJingMonster)CollectionHelper.Get(MijingCache.Instance.DictTagToEvent, monsterTag) ?? new MiJingMonster();
                        if (mijingMonster.InheritScore)
                        {
                            isVoidResult = false;
                        }
                        else
                        {
                            isVoidResult = true;
                        }
                    }

                    // The immediate path sets the status itself and marks doneLose, so the delayed
                    // Lose never runs.
                    if (isVoidResult || !BattleCache.GetInstance().ShowBattleResultUI)
                    {
                        BattleCache.GetInstance().battleResult.Status = BattleResultStatus.Lose;
                        BattleCache.GetInstance().battleResult.RandomSeed = MathHelper.GetRandom(0, 10000);
                        this.doneLose = true;
                        GameControl.Instance.state = GameState.Story;
                        GameControl.Instance.ExitGame();
                    }

                    
                    // If neither check found a result, hasResult stays false and the whole
                    // evaluation repeats on the next Check.
                    return;
                }
            }
        }
        /// <summary>
        /// 启动下一队战斗。
        /// </summary>
        private void NextBattle()
        {
            // The first call hides the story overlay and starts a black screen; the current level
            // is reloaded once the counter reaches readyNextBattleWaitTurn, so on the 30th call.
            if (this.readyNextBattleTurn == 0)
            {
                UIContainer.Instance.StoryHide.HideImmediately();
                GameControl.Instance.BlackScreen(20, false);
            }
            this.readyNextBattleTurn++;
            if (this.readyNextBattleTurn >= this.readyNextBattleWaitTurn)
            {
                SceneManager.LoadScene(LoadManager.loadedLevelName);
            }
            return;
        }
        /// <summary>
        /// 获取胜利结果数据。
        /// </summary>
        public void GetHPData()
        {
            // Spent time is the turn count times TurnManager.TIME_PERTURN, rounded up to whole
            // seconds.
            BattleCache.GetInstance().battleResult.SpendTime = Mathf.CeilToInt(BattleCache.GetInstance().SpendTurn * TurnManager.TIME_PERTURN);
            List<MobController> listMobs = new List<MobController>();
            List<HPData> list = BattleCache.GetInstance().battleResult.HPList;
            // With a null list only SpendTime is written; with an empty list the loops below do
            // nothing.
            if (list != null)
            {
                int listLength = list.Count;
                if (listLength > 0)
                {
                    List<BaseController> ControllerAllMob = UnitContainer.Instance.GetControllerAllMob();
                    if (ControllerAllMob != null)
                    {
                        ControllerAllMob.ForEach(a =>
                        {
                            if (a != null)
                            {
                                MobController mob = a as MobController;

                                if (mob != null)
                                {
                                    listMobs.Add(mob);
                                }
                            }
                        });
                    }

                    TargetHelper.TargetListFilter(listMobs);
                }

                int count = listMobs.Count;
                for (int i = 0; i < listLength; i++)
                {
                    bool find = false;
                    for (int j = 0; j < count; j++)
                    {
                        // An entry matches a mob by SourceID equal to its mob ID. Hero entries
                        // match only mobs owned by the local gamer, and the first match ends the
                        // search.
                        if (list[i].SourceID == listMobs[j].MobModel.mobID)
                        {
                            if ((list[i].Type == HPDataType.Hero && listMobs[j].GamerID == LocalCache.Gamer.GamerID ) || list[i].Type != HPDataType.Hero)
                            {
                                // In a lost VoidTest battle hero entries are zeroed even if the
                                // unit is alive; other entries keep their live ratios.
                                if(BattleCache.GetInstance().BattleInfo.Type == BattleType.VoidTest && !BattleCache.GetInstance().battleResult.HasWin)
                                {
                                    if(list[i].Type == HPDataType.Hero )
                                    {
                                        list[i].HPValue = 0;
                                        list[i].RageRatio = 0;
                                        
                                    }
                                    else
                                    {
                                        list[i].HPValue = listMobs[j].MobModel.GetAttribute(AttributeType.HitPoint)* 1f / listMobs[j].MobModel.GetAttribute(AttributeType.MaxHitPoint);
                                        list[i].RageRatio = listMobs[j].MobModel.GetAttribute(AttributeType.Rage) * 1f / listMobs[j].MobModel.GetAttribute(AttributeType.MaxRage);
                                    }
                                   
                                }
                                else
                                {
                                    // Ratios are current over maximum as floats: 300 hit points of
                                    // 1200 give 0.25. A zero maximum gives infinity or NaN rather
                                    // than an exception.
                                    list[i].HPValue = listMobs[j].MobModel.GetAttribute(AttributeType.HitPoint)* 1f / listMobs[j].MobModel.GetAttribute(AttributeType.MaxHitPoint);
                                    list[i].RageRatio = listMobs[j].MobModel.GetAttribute(AttributeType.Rage) * 1f / listMobs[j].MobModel.GetAttribute(AttributeType.MaxRage);
                                }

                                find = true;

                                break;
                            }
                        }
                    }

                    // An entry with no matching live mob is recorded as dead. The one exception is
                    // a lost battle outside NPCGuard and VoidTest, where non-hero entries get 0.01
                    // instead of 0.
                    if (!find)//英雄出战且死亡情况
                    {
                        list[i].HPValue = 0;
                        list[i].RageRatio = 0;
                        if (BattleCache.GetInstance().BattleInfo.Type == BattleType.NPCGuard || BattleCache.GetInstance().BattleInfo.Type == BattleType.VoidTest)
                        {
                            list[i].HPValue = 0f;
                        }
                        else
                        {
                            if (!BattleCache.GetInstance().battleResult.HasWin)
                            {
                                if (list[i].Type == HPDataType.Hero)
                                {
                                    list[i].HPValue = 0f;
                                }
                                else
                                {
                                    list[i].HPValue = 0.01f;
                                }
                            }
                            else
                            {
                                list[i].HPValue = 0f;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 胜利
        /// </summary>
        private void Win()
        {
            // Win creates the result object when missing; Lose and Draw expect it to exist
            // already.
            this.doneWin = true;
            if (BattleCache.GetInstance().battleResult == null)
                BattleCache.GetInstance().battleResult = new BattleResult();
            BattleCache.GetInstance().battleResult.Status = BattleResultStatus.Win;
            BattleCache.GetInstance().battleResult.RandomSeed = MathHelper.GetRandom(0, 10000);
            this.BattleFinish();
            if (GameControl.Instance != null)
            {
                // A draw reports false to GameControl, the same as a loss.
                GameControl.Instance.BattleFinish(true);
            }
        }

        /// <summary>
        /// 失败
        /// </summary>
        private void Lose()
        {
            this.doneLose = true;
            BattleCache.GetInstance().battleResult.Status = BattleResultStatus.Lose;
            BattleCache.GetInstance().battleResult.RandomSeed = MathHelper.GetRandom(0, 10000);
            this.BattleFinish();
            GameControl.Instance.BattleFinish(false);
            return;
        }

        /// <summary>
        /// 平局
        /// </summary>
        private void Draw()
        {
            this.doneDraw = true;
            BattleCache.GetInstance().battleResult.Status = BattleResultStatus.Draw;
            BattleCache.GetInstance().battleResult.RandomSeed = MathHelper.GetRandom(0, 10000);
            this.BattleFinish();
            GameControl.Instance.BattleFinish(false);
            return;
        }

        /// <summary>
        /// 战斗结束。
        /// </summary>
        private void BattleFinish()
        {
            // Sets hasResult again so later Check calls stay in the result phase, even though the
            // done flags already stop them.
            this.hasResult = true;
            this.ChangeColor();
            GameControl.Instance.GameResume();
            GameControl.Instance.CameraHideSkill();
            StoryManager.Instance.GameFinish();
            GameControl.Instance.state = GameState.Story;
        }
        /// <summary>
        /// 改变颜色。
        /// </summary>
        private void ChangeColor()
        {
            UnitContainer container = UnitContainer.Instance;
            List<BaseController> list = new List<BaseController>();
            List<FacadeCategoryEnum> arrCategory = new List<FacadeCategoryEnum>();
            arrCategory.Add(FacadeCategoryEnum.Hero);
            arrCategory.Add(FacadeCategoryEnum.Neutral);
            arrCategory.Add(FacadeCategoryEnum.Neutral3);
            // Each returned controller is cast to MobController and used without a null check, so
            // every one must be a mob.
            list = container.GetControllerFromCategorys(arrCategory, false, false);
            int len = list.Count;
            for (int i = 0; i < len; i++)
            {
                MobController ctr = list[i] as MobController;
                ctr.SetColorByDamageType(DamageType.Physical, true);
                ctr.StopAbility(true, false, false, string.Empty, 0, 0, 0, 0);
            }
        }
        /// <summary>
        /// 所有敌人强行或直接死亡
        /// </summary>
        private void KillAllEnemy()
        {
            List<BaseController> list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Enemy, false, false, false, false);
            this.len = list.Count;
            for (int i = 0; i < this.len; i++)
            {
                if (list[i] != null)
                {
                    MobController mob = list[i] as MobController;
                    if (mob.State != MobActionState.Die && mob.State != MobActionState.Destroy)
                    {
                        mob.Die(false, true);
                    }
                }
            }
        }
        /// <summary>
        /// 清除
        /// </summary>
        public void Clear()
        {
            // The lists are set to null after their rules are unregistered, so rules can be added
            // again only after Init. isWin and the done flags are left unchanged.
            this.hasResult = false;
            if (this.listWinBattleRule != null)
            {
                this.len = this.listWinBattleRule.Count;
                for (this.i = 0; this.i < this.len; this.i++)
                {
                    GameControl.Instance.CoreExecutor.RemoveExecutable(this.listWinBattleRule[this.i]);
                }
                this.listWinBattleRule.Clear();
                this.listWinBattleRule = null;
            }
            if (this.listLoseBattleRule != null)
            {
                this.len = this.listLoseBattleRule.Count;
                for (this.i = 0; this.i < this.len; this.i++)
                {
                    GameControl.Instance.CoreExecutor.RemoveExecutable(this.listLoseBattleRule[this.i]);
                }
                this.listLoseBattleRule.Clear();
                this.listLoseBattleRule = null;
            }
        }
    }
}
