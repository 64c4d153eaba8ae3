/*
 * An NPC built on the explore item. SetData loads the NPC's saved phase and condition, its special
 * talk options and its head icon tag. When a hero arrives, SwithFunction opens a talk panel, and
 * SelectTalkFinish handles the choice. A Gear choice first shows a progress bar whose timeout
 * continues the flow, while other choices continue at once in TalkFinishDoStory. That method
 * either plays story steps or records the result directly. OpenTalk blocks reopening while a talk
 * or story is in progress, CloseTalk marks that one has finished, and UpdateTalk asks the next Do
 * to reload the talk list and icon. Do also keeps the icon over the head and cancels the bar if
 * the hero anchor moves.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class ItemInterfaceController : ItemExploreController
    {
        public Transform Head;
        public int NpcID=0;
        protected List<BattleTalkModel> ListBattleTalk;
        protected int specailTalkAmount = 0, specailTalkTriggerAmount;
        protected bool UpdateTalk = false,OpenTalk=false,CloseTalk=false;

        Transform headIconTag;
        string LoadedCondition;

        bool showing;

        #region private parm
        MapProgressBar bar;
        string npcName;
        string npcTalkContent;
        public PhaseItemController phaseController;
        int CurrentPhase;
        DirectionTagControl directionTag;
        #endregion
        protected override void AwakeInit()
        {
            base.AwakeInit();
            ListBattleTalk = new List<BattleTalkModel>();
            // OnDisable clears this flag, so the next Do after the object is active again requests
            // a talk refresh.
            showing = true; 
            directionTag = GetComponent<DirectionTagControl>();
        }
        public void SetData(int npcid,string tag)
        {
            ItemTag = tag;
            NpcID = npcid;
            if (phaseController != null)
            {
                CurrentPhase = BattleQuestHelper.LoadPhase(NpcID);
                phaseController.SetPhase(CurrentPhase);
            }
            LoadedCondition = BattleQuestHelper.Load(NpcID);
            // This call fills ListBattleTalk and the option count and may create the head icon tag
            // through the ref parameter.
            BattleQuestHelper.GetSpecialTalk(0, ItemTag, Category, ref specailTalkAmount,
                ref specailTalkTriggerAmount, ListBattleTalk, NpcID, LoadedCondition, listExplore, gameObject, Head, ref headIconTag);
            if (headIconTag != null)
            {
                // The direction tag component must exist whenever a head icon is created, since
                // its sprite is handed over here.
                directionTag.SetUISprite(headIconTag.GetComponentInChildren<UISprite>());
            }
            NPCSource nPCSource = Destiny.Framework.SourceCache<NPCSource>.GetSource(NpcID);
            // A missing config for NpcID 0 is silent, and in that case the name and dialog text
            // stay null.
            if (nPCSource == null)
            {
                if (NpcID != 0)
                {
                    Debug.LogError("NPCID:" + NpcID + "，没有对应的配置");
                }
            }
            else
            {
                npcName = nPCSource.Name;
                npcTalkContent = nPCSource.DialogText;
            }
            StoryPreManager.GetStory(0, ItemTag, Category);
        }

        void OnDisable()
        {
            showing = false;
            DestroyHeadIconTag();
        }

        public void ChangeQuestStatus()
        {
            UpdateTalk = true;
        }

        #region 父类方法

        protected override void Do(int turn)
        {
            if (this == null)
            {
                return;
            }
            base.Do(turn);
            if (headIconTag != null)
            {
                // The head icon is moved into UI space every turn so that it follows the head.
                headIconTag.position = BattleUIHelper.GetUIPosByWorld(Head.position);
            }
            if (UpdateTalk)
            {
                // Clearing CloseTalk during the refresh lets SwithFunction open the panel again on
                // the next arrival.
                if (CloseTalk)
                {
                    CloseTalk = false;
                }
                UpdateTalk = false;
                BattleQuestHelper.GetSpecialTalk(0, ItemTag, Category, ref specailTalkAmount,
                ref specailTalkTriggerAmount, ListBattleTalk, NpcID, LoadedCondition, listExplore, gameObject, Head, ref headIconTag);
                if (headIconTag != null)
                {
                    directionTag.SetUISprite(headIconTag.GetComponentInChildren<UISprite>());
                }
            }
            if (!showing)
            {
                if (gameObject.activeSelf)
                {
                    showing = true;
                    ChangeQuestStatus();
                }
            }

            if (bar != null)
            {
                // Moving the hero anchor more than 1 unit from where the bar started cancels the
                // bar, and the talk can then be opened again.
                if (Vector3.Distance(BattleCache.GetInstance().HeroProgressBarPos, GameControl.Instance.heroAnchor.myTransform.position) > 1f)
                {
                    bar.Cancel();
                    OpenTalk = false;
                    bar = null;
                }
            }
        }
        #endregion

        #region 覆盖
        protected override void SwithFunction()
        {
            // No new panel opens while a talk is open or just closed.
            if (OpenTalk || CloseTalk)
            {
                return;
            }
            // With no special talk options, arrival does nothing.
            if (specailTalkAmount == 0)
            {
                return;
            }
            OpenTalk = true;
            Transform t = BattleUIFactory.CreateBattleUI(BattleUIEnum.UITalkPanel);
            BattleTalkPanelUI ui = t.GetComponent<BattleTalkPanelUI>();
            ui.OnSelectFinish = SelectTalkFinish;
            ui.SetData(npcName, npcTalkContent, ListBattleTalk);
        }
        int talkCurIndex;
        private void SelectTalkFinish(int index)
        {
            // An index of -1 means the panel was dismissed without a choice, which only unlocks
            // reopening.
            if (index == -1)
            {
                OpenTalk = false;
            }
            else
            {
                talkCurIndex = index;
                if (talkCurIndex < ListBattleTalk.Count)
                {
                    BattleTalkType type = ListBattleTalk[talkCurIndex].Type;
                    switch (type)
                    {
                        case BattleTalkType.Gear:
                            BattleCache.GetInstance().HeroProgressBarPos = GameControl.Instance.heroAnchor.myTransform.position;
                            // A Gear value has the form name|percent, so "Repair|0.5" shows a bar
                            // labelled Repair with 0.5. A value with no '|' or an unparsable
                            // number throws here.
                            string[] str = ListBattleTalk[talkCurIndex].Value.Split('|');
                            string name = str[0];
                            float persent = float.Parse(str[1]);
                            bar = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIProgressBar).GetComponent<MapProgressBar>();
                            bar.SetData(name, persent, -1);
                            bar.OnTimeOut = TalkFinishDoStory;
                            break;
                        default:
                            TalkFinishDoStory();
                            break;
                    }

                }
                // The panel is closed for any non-negative index, even one past the end of the
                // list.
                if (UIContainer.Instance.TransTalkPanelUI != null)
                {
                    UIContainer.Instance.TransTalkPanelUI.GetComponent<BattleTalkPanelUI>().ToClose();
                }
            }
        }

        private void TalkFinishDoStory()
        {
            // The bar is only non-null on the Gear path, because a cancelled bar is cleared in Do,
            // so the phase advances only after a bar has completed.
            if (bar != null)
            {
                bar = null;
                if (phaseController != null)
                {
                    CurrentPhase = phaseController.NextPhase();
                }
            }
            DestroyHeadIconTag();
            // A choice with story steps plays them, and one without steps is finished straight
            // away.
            if (talkCurIndex < ListBattleTalk.Count && ListBattleTalk[talkCurIndex].ListStep != null && ListBattleTalk[talkCurIndex].ListStep.Count > 0)
            {
                // When StoryAfterToServer is set, the result is recorded before the story plays
                // and the story ends in JustFinishNoToServer. Otherwise the story plays first and
                // StoryFinish records the result afterwards.
                if (ListBattleTalk[talkCurIndex].StoryAfterToServer)
                {
                    if (talkCurIndex < ListBattleTalk.Count)
                    {
                        // Steps that enter a battle only record the entry, with phase -1 when
                        // there is no phase controller, instead of finishing the quest step.
                        if (!BattleQuestHelper.HasEnterBattle(ListBattleTalk[talkCurIndex].ListStep))
                        {
                            if (phaseController != null)
                            {
                                BattleQuestHelper.SavePhase(ref CurrentPhase, NpcID);
                            }
                            BattleQuestHelper.StoryFinish(ListBattleTalk[talkCurIndex],
                                listExplore, NpcID, ref LoadedCondition, null, null);
                        }
                        else
                        {
                            int phase = -1;
                            if (phaseController != null)
                            {
                                phase = CurrentPhase;
                            }
                            BattleQuestHelper.RecordEnterBattleInfo(ListBattleTalk[talkCurIndex], NpcID, phase);
                        }
                    }
                    TriggerStory(false);
                }
                else
                {
                    TriggerStory(true);
                }
            }
            else
            {
                StoryFinish();
            }
        }

        private void TriggerStory(bool toServer)
        {
            // The player info and system buttons are hidden only for stories that request it and
            // only when shown, and both finish callbacks show them again.
            if (ListBattleTalk[talkCurIndex].UseStory && GameControl.Instance.GamerInfoContent != null && GameControl.Instance.GamerInfoContent.gameObject.activeSelf)
            {
                GameControl.Instance.GamerInfoContent.gameObject.SetActive(false);
                GameControl.Instance.SystemButtonContent.gameObject.SetActive(false);
            }
            StoryControl storyControl = StoryManager.Instance.StartNewStory(ListBattleTalk[talkCurIndex].ListStep);
            if (toServer)
            {
                storyControl.OnStoryFinish = StoryFinish;
            }
            else
            {
                storyControl.OnStoryFinish = JustFinishNoToServer;
            }
        }

        private void JustFinishNoToServer()
        {
            if (GameControl.Instance.GamerInfoContent != null && !GameControl.Instance.GamerInfoContent.gameObject.activeSelf)
            {
                GameControl.Instance.GamerInfoContent.gameObject.SetActive(true);
                GameControl.Instance.SystemButtonContent.gameObject.SetActive(true);
            }
            CloseTalk = true;
            OpenTalk = false;
            // Unlike StoryFinish, this path always requests a refresh of the talk list.
            UpdateTalk = true;
        }
        private void StoryFinish()
        {
            if (GameControl.Instance.GamerInfoContent != null && !GameControl.Instance.GamerInfoContent.gameObject.activeSelf)
            {
                GameControl.Instance.GamerInfoContent.gameObject.SetActive(true);
                GameControl.Instance.SystemButtonContent.gameObject.SetActive(true);
            }
            CloseTalk = true;
            OpenTalk = false;
            // The result is recorded and a refresh is requested only when the chosen index is
            // inside the list.
            if (talkCurIndex < ListBattleTalk.Count)
            {
                if (!BattleQuestHelper.HasEnterBattle(ListBattleTalk[talkCurIndex].ListStep))
                {
                    if (phaseController != null)
                    {
                        BattleQuestHelper.SavePhase(ref CurrentPhase, NpcID);
                    }
                    BattleQuestHelper.StoryFinish(ListBattleTalk[talkCurIndex],
                        listExplore, NpcID, ref LoadedCondition, null, null);
                }
                else
                {
                    int phase = -1;
                    if (phaseController != null)
                    {
                        phase = CurrentPhase;
                    }
                    BattleQuestHelper.RecordEnterBattleInfo(ListBattleTalk[talkCurIndex], NpcID, phase);
                }
                UpdateTalk = true;

            }
        }

        private void DestroyHeadIconTag()
        {
            if (headIconTag != null)
            {
                Destroy(headIconTag.gameObject);
                // The field is cleared so that later calls skip the already-destroyed tag.
                headIconTag = null;
            }
        }
        #endregion
    }
}
