/*
 * Monster item. StartInit removes any NavMeshAgentExtend, lets the first child AnimatorEx drive
 * itself and attaches a head bar named after the event config or a mob source. SetData parses the
 * event text once into talk lines. When the hero arrives, ReceiveTriggerMsg reports a running
 * fight, opens a talk panel, or goes straight to CloseTalkPanel, which marks the monster finished
 * and sends the trigger request with the chosen line index. Each frame DoInUpdate refreshes the
 * head bar and, one second after finishing, clears finish and restores touch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Mijing;
using Destiny.Framework;

namespace Destiny.Mijing
{
    public class MijingMonsterController : MijingItemController
    {
        private MiJingMonster monster;

        private MijingUnitConfig config;
        private MiJingEventConfig eventConfig;

        private Vector3 originalEuler;
        private Vector3 originalPosition;
        private AnimatorEx animator;
        protected MijingAnimateEnum animateState;

        private GameObject goFocus;   

        private string title;
        private string content;
        private List<BattleTalkModel> listTalk;
        private BattleTalkPanelUI talkPanel;
        private HeadPropertyUI headProperty;

        private float curFinishTime;

        #region 初始化
        /// <summary>
        /// Reads config and eventConfig, which only SetData assigns, so SetData has to be called
        /// before Start.
        /// </summary>
        protected override void StartInit()
        {
            base.StartInit();
            // Replaces the radius computed by the base class before that radius sizes the
            // highlight.
            this.radius = 3;

            NavMeshAgentExtend navmesh = this.GetComponent<NavMeshAgentExtend>();
            if (navmesh != null)
            {
                GameObject.Destroy(navmesh);
            }
            AnimatorEx[] animators = this.GetComponentsInChildren<AnimatorEx>();
            // At least one AnimatorEx child is required here.
            animator = animators[0];
            animator.DriveSelf = true;

            goFocus = MijingUnitHelper.AddChooseEffect(this.transform, 3, radius);
            goFocus.SetActive(false);

            string name = eventConfig.Name;
            int monsterID = config.ListData.GetInt(0, 0);
            // Entry 0 of the config data is a mob source ID. A positive ID replaces the event name
            // shown above the monster.
            if (monsterID > 0)
            {
                MobSource mobSource = SourceCache<MobSource>.GetSource(monsterID);
                name = mobSource.Name;
            }

            headProperty = this.gameObject.AddComponent<HeadPropertyUI>();
            headProperty.SetData(MijingCache.Instance.UICamera, MijingUIContainer.Instance.HPSliderPanel.transform, 1, false, name, 0, false);

            originalEuler = myTransform.eulerAngles;
            originalPosition = myTransform.position;
        }

        public override void SetData(IMiJingEvent mijingEvent, MijingUnitConfig pConfig)
        {
            if (listTalk == null)
            {
                listTalk = new List<BattleTalkModel>();
            }

            MiJingMonster monster = mijingEvent as MiJingMonster;

            base.SetData(monster, pConfig);

            this.monster = monster;
            config = pConfig;
            eventConfig = MijingCache.Instance.DictTagToEventConfig[monster.Tag];

            // Parsed only while listTalk is empty, so repeated SetData calls do not duplicate
            // lines. Example: the text PS#intro|A#hi|B#go#RF_12 sets content to intro, adds hi
            // with Index 0, and adds go with Index 1, which is clickable only if the local heroes
            // have feature 12.
            if (listTalk.Count == 0 && !string.IsNullOrEmpty(eventConfig.Text))
            {
                string[] fullText = eventConfig.Text.Split('|');
                title = "" + TranslationHelper.Translate("Msg_GW") + "";
                int fullLen = fullText.Length;
                int index = 1;
                for (int j = 0; j < fullLen;j++ )
                {
                    string[] textRecord = fullText[j].Split('#');
                    // The PS record is matched case-insensitively, and its second part becomes the
                    // panel content instead of a talk line.
                    if (textRecord[0].ToUpper() == "PS")
                    {
                        content = textRecord[1];
                    }
                    else
                    {
                        BattleTalkModel model = new BattleTalkModel();
                        model.Type = BattleTalkType.Battle;
                        model.Content = textRecord[1];
                        // Only lines with a condition part get indexes, counting up from 1; all
                        // other lines get 0.
                        if (textRecord.Length > 2 && !string.IsNullOrEmpty(textRecord[2]))
                        {
                            model.Index = index;
                            string[] textCanClick = textRecord[2].Split('_');
                            model.CanClick = CheckCanClick(textCanClick[0], int.Parse(textCanClick[1]));
                            index++;
                        }
                        else
                        {
                            model.Index = 0;
                        }
                        listTalk.Add(model);
                    }
                }
            }
        }

        #endregion

        #region 事件相应        

        /// <summary>
        /// If the previous trigger had finished, its pending flag is cleared and touch restored
        /// before the new data replaces it. An open panel for a monster that is already triggered
        /// is then closed, which sends the trigger request with index 0.
        /// </summary>
        public void SetMijingMonster(MiJingMonster pMonster)
        {
            if (finish)
            {
                MijingCache.Instance.IsTriggeringItemEvent = false;
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            }
            monster = pMonster;
            finish = false;
            if (monster.HasTriggered && talkPanel != null)
            {
                CloseTalkPanel(0);
            }
        }

        private bool CheckCanClick(string type, int id)
        {
            bool canClick = false;
            MiJingGamer gamer = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];
            type = type.ToUpper();
            // Only the RF type is recognised; any other type leaves the line unclickable.
            switch (type)
            {
                case "RF":
                    if (MijingUnitHelper.HasFeature(id, gamer.HeroDisplayList))
                    {
                        canClick = true;
                    }
                    break;
            }
            return canClick;
        }

        #endregion


        #region 动作相应
        protected override void DoInUpdate()
        {
            base.DoInUpdate();

            string headIcon = string.Empty;

            // Statuses other than these three leave the head icon empty.
            switch (monster.Status)
            {
                case MiJingMonsterStatus.None:
                    headIcon = "unfight";
                    break;
                case MiJingMonsterStatus.Waiting:
                    headIcon = "getReady";
                    break;
                case MiJingMonsterStatus.Fighting:
                    headIcon = "fight";
                    break;
            }

            int score = monster.Score - monster.HighScore;

            // HPRatio is used unless TotalHP is positive. For example, TotalHP 200 and KillHP 50
            // give (200 - 50) / 200 = 0.75.
            float progress = (float)monster.HPRatio;
            if (monster.TotalHP > 0)
            {
                progress = (monster.TotalHP - monster.KillHP) * 1.0f / monster.TotalHP;
            }
            headProperty.ShowProperty(progress, headIcon, score);

            // CloseTalkPanel sets finish. Just over one second later it is cleared and touch
            // returns, so the monster can be selected again.
            if (finish)
            {
                curFinishTime += Time.deltaTime;
                if (curFinishTime > 1)
                {
                    curFinishTime = 0;
                    finish = false;
                    ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
                }
            }
        }

        protected override bool ClickItem()
        {
            base.ClickItem();
            goFocus.SetActive(true);
            return true;
        }

        protected override void ClickOther()
        {
            base.ClickOther();
            goFocus.SetActive(false);
            MijingCache.Instance.MonsterTag = string.Empty;
            // Clears the tag recorded by CloseTalkPanel and restores the rotation saved in
            // StartInit.
            myTransform.eulerAngles = originalEuler;
        }

        protected override void ReceiveTriggerMsg()
        {
           
            base.ReceiveTriggerMsg();
            // A fighting monster only shows a message. A panel opens when there are talk lines,
            // the monster is not yet triggered and nobody is challenging it. Any other case
            // triggers directly with index 0.
            if (monster.Status == MiJingMonsterStatus.Fighting)
            {
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
                UIManager.ShowMessage(this, TextLocation.GetText("T0014"), false);
            }
            else if (listTalk.Count > 0
                    && !monster.HasTriggered
                    && monster.ChallengeList.Count == 0)
            {
                Transform tf = MijingUIFactory.CreateNGUI("Battle/Common/UI/BattleTalkContent");
                talkPanel = tf.GetComponent<BattleTalkPanelUI>();
                talkPanel.SetData(title, content, listTalk);
                talkPanel.OnSelectFinish = OnSelectFinish;
            }
            else
            {
                CloseTalkPanel(0);
            }
        }

        private void OnEnable()
        {
            // OnEnable also runs before Start, when originalPosition is still zero, so this
            // restore can happen only on later enables.
            if (originalPosition.y == 0.08332156f)
            {
                myTransform.position = originalPosition;
                myTransform.eulerAngles = originalEuler;
            }
        }

        public void OnMiJingBattleMemberChange()
        {
           
            if (talkPanel != null)
            {
                // Closing an open panel sends the trigger request with index 0. The monster data
                // is then reloaded from the cache by tag.
                CloseTalkPanel(0);
            }
            MiJingMonster pMonster = MijingCache.Instance.DictTagToEvent[monster.Tag] as MiJingMonster;
            monster = pMonster;
        }

        public void OnMiJingMonsterChange(MiJingMonster pMonster)
        {
            monster = pMonster;
        }

        #endregion

        /// <summary>
        /// Touch is restored and the trigger effects played before finish and MonsterTag are set
        /// and the request goes out. index is the selected talk line, or 0 when no panel choice was
        /// made.
        /// </summary>
        private void CloseTalkPanel(int index)
        {
            if (talkPanel != null)
            {
                talkPanel.CloseImmediately();
                talkPanel = null;
            }
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            MijingEffectHelper.DoEffect(this.gameObject, config.TriggerEvent);
            MijingEffectHelper.DoEffect(null, config.TriggerHero);

            finish = true;
            state = MijingItemEnum.None;
            MijingCache.Instance.MonsterTag = monster.Tag;
            SendTriggerEvent(index.ToString());
        }

        private void OnSelectFinish(int index)
        {
            // -1 means the panel was dismissed without a choice. Nothing is sent and the monster
            // stays unfinished.
            if (index == -1)
            {             
                finish = false;
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
                return;
            }
            CloseTalkPanel(index);
        }
    }
}
