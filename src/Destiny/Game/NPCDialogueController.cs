/*
 * Drives an NPC the hero can click to talk to, and plays the story steps or reports quest progress
 * that the chosen line leads to. A DRAG event naming the NPC sets the click state and turns on the
 * focus effect. Each Move call then walks the heroes toward the NPC and, once one is close, opens
 * the talk panel. The player's choice is handled by SelectTalkFinish and TalkFinishDoStory, which
 * end in StoryFinish or JustFinishNoToServer. OpenTalk, CloseTalk, UpdateTalk and
 * WaitServerRequest are shared with the base classes and gate each stage. Two subclasses add
 * wandering movement that pauses while a dialogue is shown.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    public class NPCDialogueController : NPCQuestController
    {
        private const int WaitTurn = 60;
        private const int changeActionFrame = 100;
        public DialogueFinishDelegate OnDialogueFinish;

        private List<string> listBubble;

        private Step normalDialogue;
        private int bubbleExpression;
        private int bubbleFontSize; //万分比

        //剧情相关;
        private List<int> listCampaignID; //该npc关联的剧情id列表;
        private Dictionary<string, List<NPCDialogueData>> dicDialogue; //key-condition， value-该完成任务状态下的对话组;    
        /// <summary>
        /// Index of the dialogue group that SetDialogue is filling. It is shared by all conditions
        /// and is reset only when a new condition key first appears.
        /// </summary>
        private int dialogueSetIndex;
        private List<Step> curGetDialogue; //某一个对话组的数据;
        private List<List<string>> listShowNPC; //该npc负责显隐的其他npc列表;
        [HideInInspector]public List<int> listStoryIndex; //该npc正在选择的剧情对话条目id列表;（index即servertable的列数）
        public int campaignListIndex; //同一个npc进入不同tag的list索引;
        public List<int> campaignShownIDList;
        private bool isDoing; //剧情演出中;

        //记录选择对话的状态;
        public List<int> questIDCompletedList; //已完成任务列表（包含任务id为-1的levelactivity）。当为空时，condition认为是-1;（无任务）
        public List<int> questIDGotList; //当已完成的questIDCompletedList，包含实际任务id时才有;（但不是相同的值）

        protected string defaultIdle;
        private Quaternion original;
        private string npcName;
        private string npcTalkContent;
        /// <summary>
        /// Progress bar for a Gear talk. Move cancels it if the hero strays, and TalkFinishDoStory
        /// clears it.
        /// </summary>
        private MapProgressBar bar;
        private bool needTurn;
        private bool hasClicked; //是否被玩家任意点击了;
        private List<HeroController> listMob; //人物模型集合
        private bool isNearBy;//player是否在npc附近；
        private GameObject goFocus; //召唤光效;
        /// <summary>
        /// Option chosen in SelectTalkFinish. The story and server steps that follow use it to
        /// index ListBattleTalk.
        /// </summary>
        private int talkCurIndex;

        /// <summary>
        /// Builds fresh collections and stores the spawn rotation, which NoDialogue eases back to.
        /// It creates the focus effect hidden, since it is only shown after a click. It also loads
        /// talk text from the NPC source and registers the unit's stories.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            this.listBubble = new List<string>();
            this.listCampaignID = new List<int>();
            this.listStoryIndex = new List<int>();
            this.campaignShownIDList = new List<int>();
            this.questIDCompletedList = new List<int>();
            this.questIDGotList = new List<int>();
            this.listShowNPC = new List<List<string>>();
            original = myTransform.rotation;
            this.dicDialogue = new Dictionary<string, List<NPCDialogueData>>();
            dialogueSetIndex = 0;
            this.needTurn = MobControllerHelper.NeedTurnToHero(base.gameObject);
            if (Category == FacadeCategoryEnum.Enemy)
            {
                // Enemies get a different effect variant than other NPCs.
                this.goFocus = MobControllerHelper.AddChooseEffect(base.transform, 3);
            }
            else
            {
                this.goFocus = MobControllerHelper.AddChooseEffect(base.transform, 0);
            }
            this.goFocus.SetActive(false);

            this.npcName = this.MobSourceOriginal.Name;
            NPCSource source = Destiny.Framework.SourceCache<NPCSource>.GetSource(this.NpcID);
            if (source == null)
            {
                // An NpcID of 0 means no source is expected, so only a nonzero id is logged. In
                // both cases npcTalkContent stays unset.
                if (this.NpcID != 0)
                {
                    Debug.LogError("NPCID:" + this.NpcID + "，没有对应的配置");
                }
            }
            else
            {
                this.npcTalkContent = source.DialogText;
            }

            StoryPreManager.GetStory(this.MobModel.mobID, this.MobModel.unitTag, Category);
        }

        protected override void PlayDefaultAnimator()
        {
            // Prefers Idle01. If the model lacks it, the code falls back to Idle and makes that
            // the animator default, so later resets land on an existing clip.
            this.defaultIdle = "Idle01";
            if (!animator.HasAction(this.defaultIdle))
            {
                this.defaultIdle = "Idle";
				animator.defaultState = this.defaultIdle;
            }
            animator.Play(this.defaultIdle, false, false, true);
        }

        /// <summary>
        /// Each '|'-separated piece becomes one bubble line; for example "Hi|Bye" gives two lines.
        /// Earlier lines are cleared first.
        /// </summary>
        public void SetBubble(string content, int expression, int fontSize)
        {
            this.listBubble.Clear();
            string[] data = content.Split('|');
            this.bubbleExpression = expression;
            this.bubbleFontSize = fontSize;
            for (int i = 0, max = data.Length; i < max; i++)
            {
                this.listBubble.Add(data[i]);
            }
        }

        /// <summary>
        /// Groups steps per condition. Steps are appended to the current group until one arrives
        /// with hasNext false, which closes it. Example: (a,"c1",true) and (b,"c1",false) give
        /// group 0 [a,b] with the index at 1. A following (c,"c1",false) then starts group 1 [c]. A
        /// first step for a new key "c2" resets the index to 0.
        /// </summary>
        public void SetDialogue(Step step, string condition, bool hasNext)
        {
            if (dicDialogue.ContainsKey(condition))
            {
                List<NPCDialogueData> list = dicDialogue[condition];
                // The index is past the last group, so a new group starts here.
                if (list.Count <= dialogueSetIndex)
                {
                    NPCDialogueData newDialogue = new NPCDialogueData();
                    newDialogue.ListDialogue = new List<Step>();
                    newDialogue.ListDialogue.Add(step);
                    list.Add(newDialogue);
                }
                else
                {
                    NPCDialogueData curData = list[dialogueSetIndex];
                    curData.ListDialogue.Add(step);
                }
            }
            else
            {
                List<NPCDialogueData> list = new List<NPCDialogueData>();
                NPCDialogueData newDialogue = new NPCDialogueData();
                newDialogue.ListDialogue = new List<Step>();
                newDialogue.ListDialogue.Add(step);
                list.Add(newDialogue);
                dicDialogue.Add(condition, list);
                dialogueSetIndex = 0;
            }
            if (!hasNext)
            {
                dialogueSetIndex++;
            }
        }

        public void SetNormalDialogue(Step step)
        {
            this.normalDialogue = step;
        }

        public void AddShowNPCData(List<string> data)
        {
            listShowNPC.Add(data);
        }

        /// <summary>
        /// Each entry whose quest condition now passes is applied once and then dropped. Entry
        /// fields used: 1 is the visible flag, 2 and 3 are the condition, 5 is a position key and 6
        /// is a map id, where -1 means look up the NPC's map. fromPreCall suppresses the
        /// appear/disappear effect.
        /// </summary>
        public void ShowNPC(bool fromPreCall)
        {
            List<int> list = new List<int>();
            List<string> strList;
            int count = listShowNPC.Count;
            for (int i = 0; i < count; i++)
            {
                strList = listShowNPC[i];
                bool value = strList.GetBool(1);
                string questFinishID = strList.GetString(2);
                string questFinishTag = strList.GetString(3);
                if (ConditionManager.CheckCondition(questFinishID, questFinishTag, false, false))
                {
                    if (value)
                    {
                        //根据unitID决定显示在哪个map;
                        int mapID = strList.GetInt(6);
                        if (mapID == -1)
                        {
                            mapID = StoryPreManager.GetMapIndexByUnit(this.NpcID);
                        }

                        // Shows the NPC only on the current map. A visible NPC on another map is
                        // hidden instead, and its map is recorded.
                        if (mapID == BattleCache.GetInstance().curMapIndex)
                        {
                            //不需要显示的npc不执行此方法;
                            string posStr = strList.GetString(5);
                            if (!string.IsNullOrEmpty(posStr))
                            {
                                TransformData transData = UnitContainer.Instance.GetPosition(posStr);
                                myTransform.position = transData.Position;
                                myTransform.localScale = transData.Scale;
                                myTransform.localEulerAngles = transData.EulerAngles;
                            }
                            // Setting NeedUpdateGuid only when the NPC was inactive marks a real
                            // change. Already visible NPCs cause no refresh or effect.
                            if (!base.gameObject.activeSelf)
                            {
                                BattleCache.GetInstance().NeedUpdateGuid = true;
                                base.gameObject.SetActive(true);
                                //显示特效;
                                if (!fromPreCall)
                                {
                                    EffectFactory.CreateEffect(BattleEffectShowType.Effect, myTransform.position, "Region1/Battle/Effect/new/C_M_61_1");
                                }
                            }
                        }
                        else
                        {
                            if (base.gameObject.activeSelf)
                            {
                                StoryPreManager.DictNpcToMap[this.NpcID] = mapID;
                                base.gameObject.SetActive(false);
                                //显示特效;
                                if (!fromPreCall)
                                {
                                    EffectFactory.CreateEffect(BattleEffectShowType.Effect, myTransform.position, "Region1/Battle/Effect/new/C_M_61_1");
                                }
                            }
                        }
                    }
                    else
                    {
                        if (base.gameObject.activeSelf)
                        {
                            base.gameObject.SetActive(false);
                            //显示特效;
                            if (!fromPreCall)
                            {
                                EffectFactory.CreateEffect(BattleEffectShowType.Effect, myTransform.position, "Region1/Battle/Effect/new/C_M_61_1");
                            }
                        }
                    }
                    // Runs once per satisfied entry, so quest markers follow the new visibility.
                    ChangeQuestStatus();

                    list.Add(i);
                }
            }
            count = list.Count;
            // Removing in reverse order keeps the lower stored indices valid. Removing 1 then 3 in
            // forward order would delete the wrong entry.
            for (int j = count - 1; j >= 0; j--)
            {
                listShowNPC.RemoveAt(list[j]);
            }
        }

        /// <summary>
        /// Runs the click-and-talk flow each turn. A clicked NPC draws the heroes in and opens the
        /// talk. A focused NPC keeps facing the hero until the hero leaves or clicks elsewhere. An
        /// idle NPC eases back to its spawn rotation.
        /// </summary>
        protected override void Move()
        {
            base.Move();
            if (bar != null)
            {
                // The hero position was saved when the Gear bar started. Moving more than 1 unit
                // from it aborts the bar and reopens talking.
                if (Vector3.Distance(BattleCache.GetInstance().HeroProgressBarPos, GameControl.Instance.heroAnchor.myTransform.position) > 1f)
                {
                    bar.Cancel();
                    OpenTalk = false;
                    bar = null;
                }
            }
            // Clicking anything else cancels a pending approach.
            if (BattleCache.GetInstance().CurrentClickName != name)
            {
                this.hasClicked = false;
            }
            if (hasClicked)
            {
                HeroMove();
                // WaitServerRequest holds the talk until the last server reply arrives, even when
                // the heroes are already close.
                if (isNearBy && !WaitServerRequest)
                {
                    SwitchDialogue();
                    hasClicked = false;
                }
            }
            else if (this.goFocus.activeSelf)
            {
                // Clicks on "Plane" or "ui" keep the focus. Any other target, or no hero within
                // the CheckNearBy range of 3, ends the dialogue. Because HeroMove uses 2, a hero
                // standing 2.5 away keeps an open focus but would not start a new talk.
                if (CheckNearBy() == false || (BattleCache.GetInstance().CurrentClickName != "Plane" && BattleCache.GetInstance().CurrentClickName != "ui" && BattleCache.GetInstance().CurrentClickName != name))
                {
                    AfterShowingDialogue(false);
                    isNearBy = false;
                    goFocus.SetActive(false);
                    DialogueFinish();
                }
                else
                {
                    ChangeIdleAction();
                    if (needTurn)
                    {
                        Turning(GameControl.Instance.heroAnchor.transform.position - myTransform.position);
                    }
                }
            }
            else
            {
                // During a story the early return also skips the ShowNPC poll below.
                if (GameControl.Instance.state == GameState.Story)
                {
                    return;
                }
                NoDialogue();
            }
            if (!OpenTalk)
            {
                // Polls visibility rules once per TurnPerSeconds turns, never while a talk is
                // open.
                if (GameControl.Instance.CoreExecutor.GetTurn() % TurnManager.TurnPerSeconds == 0)
                {
                    ShowNPC(false);
                }
            }
        }

        protected virtual void NoDialogue()
        {
            // Covers a third of the remaining angle per call, so the turn back eases out over a
            // few turns.
            myTransform.rotation = Quaternion.Slerp(myTransform.rotation, original, 0.3333f);
        }

        protected virtual void DialogueFinish()
        {

        }

        /// <summary>
        /// Switches to a random idle variant after 100 frames, or after 30 frames of the default
        /// idle. Random.Range(1, 3) yields 1 or 2, so "Idle01" or "Idle02". A missing clip falls
        /// back to the default idle.
        /// </summary>
        protected void ChangeIdleAction()
        {
            if (animator.frame > changeActionFrame || (animator.state == this.defaultIdle && animator.frame > 30))
            {
                int num = UnityEngine.Random.Range(1, 3);
                string changeAction = "Idle0" + num.ToString();
                if (!animator.HasAction(changeAction))
                {
                    changeAction = this.defaultIdle;
                }
                animator.Play(changeAction, false, false, true);
            }
        }

        /// <summary>
        /// Only updates the shadow here. The subclasses choose their animations themselves.
        /// </summary>
        protected override void PlayAnim()
        {
            SetShadowPos();
        }

		#region private function
        /// <summary>
        /// Joins with '|'. For example "3|5" with 7 gives "3|5|7", and an empty or null string with
        /// 7 gives "7".
        /// </summary>
        private string AddIntToString(string str, int n)
        {
            if (string.IsNullOrEmpty(str))
            {
                str = n.ToString();
            }
            else
            {
                str = str + "|" + n.ToString();
            }
            return str;
        }

        /// <summary>
        /// Splits on '|' and appends each piece to list. A null string adds nothing, and every
        /// piece must parse as an int.
        /// </summary>
        private void GetStringToListInt(string str, List<int> list)
        {
            if (str != null)
            {
                string[] strArr = str.Split('|');
                for (int i = 0, max = strArr.Length; i < max; i++)
                {
                    list.Add(int.Parse(strArr[i]));
                }
            }
        }

        /// <summary>
        /// Opens the talk at most once, because the OpenTalk or CloseTalk guard blocks re-entry. A
        /// choose-dialogue mob replaces the text and forces two options.
        /// </summary>
        private void SwitchDialogue()
        {
            if (OpenTalk || CloseTalk)
            {
                return;
            }
            string context = this.npcTalkContent;
            if (ChooseDialogueManager.DoChooseDialogue(MobModel.mobID))
            {
                context = ChooseDialogueManager.CreateBattleTalkList(this, ListBattleTalk);
                //修改条数;
                specailTalkAmount = 2;
            }

            OpenTalk = true;
            // The option panel opens only with more than one option and a trigger amount of 0 or
            // above 1. Example: amount 2 with trigger 1 skips the panel and takes option 0
            // directly.
            if ((specailTalkAmount > 1 && specailTalkTriggerAmount > 1) || (specailTalkAmount > 1 && specailTalkTriggerAmount == 0))
            {
                Transform trans = BattleUIFactory.CreateBattleUI(BattleUIEnum.UITalkPanel);
                BattleTalkPanelUI ui = trans.GetComponent<BattleTalkPanelUI>();
                ui.OnSelectFinish = SelectTalkFinish;
                ui.SetData(npcName, context, ListBattleTalk);
            }
            else
            {
                SelectTalkFinish(0);
            }
        }
        
        /// <summary>
        /// Called by the panel or directly with the chosen option. -1 means the player cancelled,
        /// which reopens talking.
        /// </summary>
        private void SelectTalkFinish(int index)
        {
            //回调中心;特殊对话触发回调;
            if (index == -1)
            {
                OpenTalk = false;
                return;
            }
            this.talkCurIndex = index;
            if (this.talkCurIndex < ListBattleTalk.Count)
            {
                BattleTalkType type = ListBattleTalk[talkCurIndex].Type;
                switch (type)
                {
                    // Gear values read "text|seconds". The bar shows the text and runs
                    // TalkFinishDoStory when time runs out. The saved hero position lets Move
                    // cancel the bar.
                    case BattleTalkType.Gear:
                        BattleCache.GetInstance().HeroProgressBarPos = GameControl.Instance.heroAnchor.myTransform.position;
                        string[] attrs = ListBattleTalk[talkCurIndex].Value.Split('|');
                        string lanStr = attrs[0];
                        float needTime = float.Parse(attrs[1]);

                        Transform trans = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIProgressBar);
                        bar = trans.GetComponent<MapProgressBar>();
                        bar.SetData(lanStr, needTime);
                        bar.OnTimeOut = TalkFinishDoStory;
                        break;
                    default:
                        TalkFinishDoStory();
                        break;
                }
            }
            // The panel is closed on every non-cancel path, including when the index is out of
            // range.
            if (UIContainer.Instance.TransTalkPanelUI != null)
            {
                UIContainer.Instance.TransTalkPanelUI.GetComponent<BattleTalkPanelUI>().ToClose();
            }
        }

        //有剧情;
        private void TalkFinishDoStory()
        {
            // Clearing bar stops Move from cancelling a bar that has already finished.
            if (bar != null)
            {
                bar = null;
            }
            DestroyHeadIconTag();
            AfterShowingDialogue(false);
            // Talk options, and options with story steps, play a story. All others report straight
            // away through StoryFinish.
            if (ListBattleTalk[talkCurIndex].Type == BattleTalkType.Talk || (ListBattleTalk[talkCurIndex].ListStep != null && ListBattleTalk[talkCurIndex].ListStep.Count > 0))
            {
                // StoryAfterToServer reports before the story plays, then finishes without a
                // second report. Otherwise StoryFinish reports after the story ends.
                if (ListBattleTalk[talkCurIndex].StoryAfterToServer)
                {
                    if (this.talkCurIndex < ListBattleTalk.Count)
                    {
                        // When the steps enter a battle, the completion is only recorded here
                        // instead of being sent.
                        if (BattleQuestHelper.HasEnterBattle(ListBattleTalk[talkCurIndex].ListStep) == false)
                        {
                            WaitServerRequest = BattleQuestHelper.StoryFinish(ListBattleTalk[talkCurIndex], listExplore, NpcID, ref LoadedCondition, dictExploreIDToParams,this);
                        }
                        else
                        {
                            BattleQuestHelper.RecordEnterBattleInfo(ListBattleTalk[talkCurIndex], NpcID);
                        }
                    }

                    TriggerStory(false);
                }
                else
                {
                    TriggerStory(true);
                }
            }
            else //没有剧情;
            {
                StoryFinish();
            }
        }

        /// <summary>
        /// Starts the option's story. toServer chooses whether its end calls StoryFinish, which
        /// reports, or JustFinishNoToServer, which only closes the talk.
        /// </summary>
        private void TriggerStory(bool toServer)
        {
            if (ListBattleTalk[talkCurIndex].UseStory)
            {
                if (GameControl.Instance.GamerInfoContent != null && GameControl.Instance.GamerInfoContent.gameObject.activeSelf)
                {
                    GameControl.Instance.GamerInfoContent.gameObject.SetActive(false);
                    GameControl.Instance.SystemButtonContent.gameObject.SetActive(false);
                }
            }
            // Appends a bubble step with a random line from the option's value, so the NPC speaks
            // as the story's last step.
            if (ListBattleTalk[talkCurIndex].Type == BattleTalkType.Talk) //需要发送完成任务请求的对话需要手动添加pop;
            {
                string talk = BattleQuestHelper.GetRandomTalk(ListBattleTalk[talkCurIndex].Value);
                Step step = StoryManager.Instance.Make_Mob_ShowBubbleDialog(this.MobModel.mobID.ToString(), talk, "0", false, this.MobModel.unitTag);
                ListBattleTalk[talkCurIndex].ListStep.Add(step);
            }
            StoryControl control = StoryManager.Instance.StartNewStory(ListBattleTalk[talkCurIndex].ListStep,false);
            if (ListBattleTalk[talkCurIndex].Type == BattleTalkType.Talk)
            {
                // Plain talk sets the game state to Normal right after the story starts.
                GameControl.Instance.state = GameState.Normal;
            }
            if (toServer)
            {
                control.OnStoryFinish = StoryFinish;
            }
            else
            {
                control.OnStoryFinish = JustFinishNoToServer;
            }
        }

        //有剧情，但剧情不发送服务器;
        private void JustFinishNoToServer()
        {
            if (GameControl.Instance.GamerInfoContent != null && !GameControl.Instance.GamerInfoContent.gameObject.activeSelf)
            {
                GameControl.Instance.GamerInfoContent.gameObject.SetActive(true);
                GameControl.Instance.SystemButtonContent.gameObject.SetActive(true);
            }
            CloseTalk = true;
            OpenTalk = false;
            UpdateTalk = true;
            TalkFinish();
        }

        /// <summary>
        /// Restores the HUD and closes the talk. It then reports completion, or records battle
        /// entry, for the chosen option and sets UpdateTalk. OnDialogueFinish is raised only when
        /// the index is out of range.
        /// </summary>
        private void StoryFinish()
        {
            if (GameControl.Instance.GamerInfoContent != null && !GameControl.Instance.GamerInfoContent.gameObject.activeSelf)
            {
                GameControl.Instance.GamerInfoContent.gameObject.SetActive(true);
                GameControl.Instance.SystemButtonContent.gameObject.SetActive(true);
            }
            CloseTalk = true;
            OpenTalk = false;
            if (talkCurIndex < ListBattleTalk.Count)
            {
                if (BattleQuestHelper.HasEnterBattle(ListBattleTalk[talkCurIndex].ListStep) == false)
                {
                    WaitServerRequest = BattleQuestHelper.StoryFinish(ListBattleTalk[talkCurIndex], listExplore, NpcID, ref LoadedCondition, dictExploreIDToParams, this);
                }
                else
                {
                    BattleQuestHelper.RecordEnterBattleInfo(ListBattleTalk[talkCurIndex], NpcID);
                }
                UpdateTalk = true;
            }
            else
            {
                TalkFinish();
            }
        }

        private void TalkFinish()
        {
            if (this.OnDialogueFinish != null)
            {
                this.OnDialogueFinish(this);
            }
        }

        protected virtual void AfterShowingDialogue(bool isBubble)
        {
            if (animator != null)
            {
                animator.Play(this.defaultIdle, false, false, true);
            }
        }

        /// <summary>
        /// Checks the gap between edges, meaning centre distance minus both radii. Example:
        /// distance 4.2 with radii 0.5 and 1 gives 2.7, which is within 3. An empty hero list gives
        /// false.
        /// </summary>
        private bool CheckNearBy()
        {
            bool near = false;
            for (int i = 0, max = listMob.Count; i < max; i++)
            {
                if (Vector3.Distance(listMob[i].transform.position, myTransform.position) - listMob[i].MobModel.radius - this.MobModel.radius <= 3)
                {
                    near = true;
                    break;
                }
            }
            return near;
        }

        /// <summary>
        /// Sends heroes toward the NPC until the first one is within 2 units edge to edge. That
        /// hero faces the NPC, and every hero's move target is then set to its own position, which
        /// stops them. Heroes checked before the close one in the same pass still get the NPC as
        /// target first.
        /// </summary>
        private void HeroMove()
        {
            if (this.isNearBy)
            {
                // Once near, only the first hero is turned to face the NPC.
                listMob[0].TurnImmediately(myTransform.position - listMob[0].transform.position);
                return;
            }

            int count = listMob.Count;
            for (int i = 0; i < count; i++)
            {
                if (Vector3.Distance(listMob[i].transform.position, myTransform.position) - listMob[i].MobModel.radius - this.MobModel.radius <= 2)
                {
                    isNearBy = true;
                    listMob[i].TurnImmediately(myTransform.position - listMob[i].transform.position);
                    break;
                }
                listMob[i].SetTouchVecOutside(myTransform.position);
            }
            if (isNearBy)
            {
                for (int i = 0; i < count; i++)
                {
                    listMob[i].SetTouchVecOutside(listMob[i].transform.position);
                }
            }
        }

        private void ResetClickStatus()
        {
            goFocus.SetActive(false);
            this.hasClicked = false;
            isNearBy = false;
        }

        /// <summary>
        /// Reacts only to a DRAG event with a single argument naming this object, and ignores dead
        /// or destroyed NPCs. The hero list is filled once, when it is first needed. The handler
        /// always returns true.
        /// </summary>
        public override bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
        {
            bool value = true;
            if (evet.eventName == BattleEventEnum.DRAG)
            {
                if (evet.args.Length > 1)
                {
                    return value;
                }
                string nameInCall = (string)evet.args[0];
                if (State == MobActionState.Die || State == MobActionState.Destroy)
                {
                    return value;
                }
                if (this == null || nameInCall != base.gameObject.name)
                {
                    return value;
                }
                // While a story is playing, clicks are ignored.
                if (isDoing == false)
                {
                    this.hasClicked = true;
                    goFocus.SetActive(true);
                    if (listMob == null || listMob.Count == 0)
                    {
                        List<BaseController> list = UnitContainer.Instance.GetControllerFromCategory(FacadeCategoryEnum.Hero);
                        listMob = new List<HeroController>();
                        list.ForEach((controller) => { listMob.Add(controller as HeroController); });
                    }
                }
            }
            return value;
        }

        #endregion

        public delegate void DialogueFinishDelegate(MobController mob);
    }

    /// <summary>
    /// A dialogue NPC that loops along its configured move path. moveState 0 follows the path and 3
    /// pauses it while a dialogue is shown.
    /// </summary>
    public class NPCDialogueLoopMoveController : NPCDialogueController
    {
        private int moveState;
        private int lastMoveState;

        private string defaultWalk;

		public override void Reset ()
		{
			base.Reset ();
			// Uses Walk if the model has it, otherwise Run.
			if (animator.HasAction(AnimateType.Walk.EnumToString()))
			{
				this.defaultWalk = AnimateType.Walk.EnumToString();
			}
			else
			{
				this.defaultWalk = AnimateType.Run.EnumToString();
			}
		}

        protected override void Move()
        {
            base.Move();
            switch (moveState)
            {
                case 0:
                    if (this.listMoveLoop.Count > 0)
                    {
                        DoMoveLoop();
                    }
                    break;
            }
        }

        protected override void AfterShowingDialogue(bool isBubble)
        {
            base.AfterShowingDialogue(isBubble);
            // Skipping the save when already in state 3 keeps repeated calls from overwriting the
            // state saved before the dialogue.
            if (moveState != 3)
            {
                lastMoveState = moveState;
            }
            moveState = 3;
            State = MobActionState.Idle;
        }

        protected override void DialogueFinish()
        {
            base.DialogueFinish();
            // Restores the movement that was interrupted by AfterShowingDialogue.
            moveState = lastMoveState;
        }

        protected override void PlayAnim()
        {
            switch (State)
            {
                case MobActionState.Walk:
                    animator.Play(this.defaultWalk, false, false, true);
                    break;
                case MobActionState.Idle:
                    // Random.Range(1, 3) gives 1 or 2, so "Idle01" or "Idle02", with the default
                    // idle as fallback.
                    int num = UnityEngine.Random.Range(1, 3);
                    string changeAction = "Idle0" + num.ToString();
                    if (!this.animator.HasAction(changeAction))
                    {
                        changeAction = this.defaultIdle;
                    }
                    animator.Play(changeAction, false, false, true);
                    break;
            }
        }
    }

    /// <summary>
    /// A dialogue NPC that wanders within a z band on one side of a centre line. moveState 0 walks
    /// to destPos, 1 waits and turns, 2 picks a new target, and 3 pauses for dialogue.
    /// </summary>
    public class NPCDialogueMoveController : NPCDialogueController
    {
        private const int ThinkingTurn = 150;
        private const float SpaceToCenter = 3;
        private const float WalkLength = 30;
        private float BottomPosZ = -9;
        private float TopPosZ = 108;
        private const float MinBottomPosZ = -9f;
        private const float MaxTopPosZ = 108f;
        private Vector3 destPos;
        private float centerX;
        private Vector3 rotateDir;
        
        private int moveState;
        private int lastMoveState;
        private int curTurn;
        private int curThinkingTurn;
        private float curWalkLength;

        private string defaultWalk;

        /// <summary>
        /// Sets the first target 3 units from the centre line on the side the NPC stands. ChangeMap
        /// then repositions it and starts in state 2.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            if (animator.HasAction(AnimateType.Walk.ToString()))
            {
                this.defaultWalk = AnimateType.Walk.ToString();
            }
            else
            {
                this.defaultWalk = AnimateType.Run.ToString();
            }
            destPos = myTransform.position;
            centerX = BattleCache.GetInstance().curMapIndex * 0f;
            if (destPos.x >= centerX)
            {
                destPos.x = centerX + SpaceToCenter;
            }
            else
            {
                destPos.x = centerX - SpaceToCenter;
            }
            ChangeMap();
        }

        /// <summary>
        /// Narrows the walkable z band to the screens in use, in steps of WallRowSpace. Example:
        /// StartScreen 1 with ScreenCount 4 gives -9 to 108. With ScreenCount 2 the top becomes 108
        /// minus twice WallRowSpace, then plus 8, since it fell below 108.
        /// </summary>
        private void SetBoundary()
        {
            BottomPosZ = MinBottomPosZ + (BattleCache.GetInstance().StartScreen - 1) * MapFactory.WallRowSpace;
            TopPosZ = MaxTopPosZ - (5 - BattleCache.GetInstance().ScreenCount - BattleCache.GetInstance().StartScreen) * MapFactory.WallRowSpace;
            if (TopPosZ < MaxTopPosZ)
            {
                TopPosZ = TopPosZ + 8;
            }
        }

        private void ResetData()
        {
            moveState = 0;
            curTurn = 0;
            curThinkingTurn = 0;
            curWalkLength = 0;
            SetBoundary();
        }

        protected override void Move()
        {
            base.Move();
            switch (moveState)
            {
                case 0:
                    MoveToDestPos();
                    break;
                case 1:
                    Thinking();
                    break;
                case 2:
                    ChooseDir();
                    break;
            }
        }

        protected override void AfterShowingDialogue(bool isBubble)
        {
            base.AfterShowingDialogue(isBubble);
            if (moveState != 3)
            {
                lastMoveState = moveState;
            }
            moveState = 3;
        }

        protected override void DialogueFinish()
        {
            base.DialogueFinish();
            moveState = lastMoveState;
        }

        /// <summary>
        /// Random.Range(0,3) gives 0, 1 or 2. 0 walks up in z, 1 walks down, and 2 steps 6 units
        /// across in x. At the top edge the choice is forced down, and at the bottom edge up. The
        /// target is then clamped into the band.
        /// </summary>
        private void ChooseDir()
        {
            destPos = myTransform.position;
            int num = UnityEngine.Random.Range(0,3);
            if (num != 2)
            {
                if (destPos.z >= TopPosZ)
                {
                    num = 1;
                }
                else if (destPos.z <= BottomPosZ)
                {
                    num = 0;
                }
                curWalkLength = UnityEngine.Random.Range(WalkLength / 2,WalkLength);
            }
            switch (num)
            {
                case 0:
                    destPos.z += curWalkLength;
                    break;
                case 1:
                    destPos.z -= curWalkLength;
                    break;
                case 2:
                    curWalkLength = 6;
                    // From centre+3, subtracting 6 lands at centre-3, so option 2 moves the NPC to
                    // the other side of the line.
                    if (destPos.x >= centerX)
                    {
                        destPos.x -= curWalkLength;
                    }
                    else
                    {
                        destPos.x += curWalkLength;
                    }
                    break;
            }

            if (destPos.z > TopPosZ)
            {
                destPos.z = TopPosZ;
            }
            else if(destPos.z < BottomPosZ)
            {
                destPos.z = BottomPosZ;
            }
            moveState = 0;
        }

        /// <summary>
        /// Hides the NPC while moving it, then places it on the same side of the centre line at a
        /// random z in the band. State 2 makes the next Move pick a fresh target.
        /// </summary>
        public void ChangeMap()
        {
            gameObject.SetActive(false);
            ResetData();
            moveState = 2;
            float xOffset = 0;
            if (centerX >= myTransform.position.x)
            {
                xOffset = -SpaceToCenter;
            }
            else
            {
                xOffset = SpaceToCenter;
            }

            centerX = BattleCache.GetInstance().curMapIndex * 0f;
            Vector3 pos = myTransform.position;
            pos.x = centerX + xOffset;
            pos.z = UnityEngine.Random.Range(BottomPosZ, TopPosZ);
            myTransform.position = pos;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Turns toward rotateDir for curThinkingTurn turns and plays idle variants once facing it.
        /// It then switches to choosing a direction.
        /// </summary>
        private void Thinking()
        {
            if (this.curTurn >= this.curThinkingTurn)
            {
                this.moveState = 2;
                curTurn = 0;
            }
            else
            {
                if (Turning(rotateDir))
                {
                    ChangeIdleAction();
                }
                curTurn++;
            }
        }

        /// <summary>
        /// Advances one turn of navigation. When movement stops, the NPC goes idle and waits
        /// between 75 and 149 turns, since the integer Range excludes 150.
        /// </summary>
        private void MoveToDestPos()
        {
            nav.Pause();
            nav.SetVector(this.destPos, false);
            nav.DoMove(TurnManager.TIME_PERTURN * timeScale, true);
            if (nav.isMoving)
            {
                State = MobActionState.Walk;
                animator.Play(this.defaultWalk, false, false, true);
            }
            else
            {
                moveState = 1;
                State = MobActionState.Idle;
                CalcRotateDir();
                curThinkingTurn = UnityEngine.Random.Range(ThinkingTurn / 2, ThinkingTurn);
                animator.Play(this.defaultIdle, false, false, true);
            }
        }

        /// <summary>
        /// Picks a random point between the NPC and the centre line in x, and up to that same
        /// distance lower in z. Example: centre 0, x 3 and z 10 give x in [0,3] and z in [7,10].
        /// </summary>
        private void CalcRotateDir()
        {
            float z = Mathf.Abs(centerX - myTransform.position.x);
            Vector3 rotateToPos = myTransform.position;
            if (centerX >= myTransform.position.x)
            {
                rotateToPos = new Vector3(UnityEngine.Random.Range(myTransform.position.x, centerX), myTransform.position.y, UnityEngine.Random.Range(myTransform.position.z - z,myTransform.position.z));
            }
            else
            {
                rotateToPos = new Vector3(UnityEngine.Random.Range(centerX,myTransform.position.x), myTransform.position.y, UnityEngine.Random.Range(myTransform.position.z - z,myTransform.position.z));
            }
            rotateDir = rotateToPos - myTransform.position;
        }

        /// <summary>
        /// Left empty so the wandering NPC keeps its walking heading instead of easing back to the
        /// spawn rotation.
        /// </summary>
        protected override void NoDialogue()
        {

        }
    }
}
