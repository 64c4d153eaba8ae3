/*
 * NPC item. StartInit removes any NavMeshAgentExtend, plays an idle animation, attaches a head bar
 * with a type icon and hides the NPC when its data says so. When the hero arrives,
 * ReceiveTriggerMsg may turn the NPC toward the hero and then acts on the NPC type: a talk bubble,
 * a heal confirmation, a shop broadcast, or a server trigger for event NPCs. It then plays the
 * trigger effects. Replies routed by the base class mark the NPC triggered, continue an event NPC
 * after its talk ends, or hide it.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Mijing;
using Destiny.Framework;

namespace Destiny.Mijing
{
    public class MijingNpcController : MijingItemController
    {
        private MiJingNPC npc;

        private MiJingEventConfig eventConfig;
        private MijingUnitConfig config;

        private Vector3 originalEuler;
        private AnimatorEx animator;
        protected MijingAnimateEnum animateState;
        private GameObject goFocus;

        private HeadPropertyUI headProperty;
        private string icon;
        private bool needTurn;

        #region 初始化
        /// <summary>
        /// Reads config, eventConfig and npc, all assigned only in SetData, so SetData has to be
        /// called before Start.
        /// </summary>
        protected override void StartInit()
        {
            base.StartInit();
            this.radius = 3;

            NavMeshAgentExtend navmesh = this.GetComponent<NavMeshAgentExtend>();
            if (navmesh != null)
            {
                GameObject.Destroy(navmesh);
            }
            AnimatorEx[] animators = this.GetComponentsInChildren<AnimatorEx>();
            // Unlike the monster, an NPC with no AnimatorEx child is accepted and simply plays no
            // idle animation.
            if (animators != null && animators.Length > 0)
            {
                animator = animators[0];
                animator.DriveSelf = true;

                if (animator.HasAction("Idle01"))
                {
                    animator.Play("Idle01", false, false, true);
                }
                else
                {
                    animator.Play("Idle", false, false, true);
                }
            }

            // Entry 2 of the config data decides whether the NPC turns to face the hero and
            // defaults to true. Entry 1 is an optional mob source ID for the shown name.
            needTurn = config.ListData.GetBool(2, true);

            goFocus = MijingUnitHelper.AddChooseEffect(this.transform, 0, radius);
            goFocus.SetActive(false);

            string name = eventConfig.Name;
            int sourseID = config.ListData.GetInt(1, 0);
            if (sourseID > 0)
            {
                MobSource mobSource = SourceCache<MobSource>.GetSource(sourseID);
                name = mobSource.Name;
            }


            headProperty = this.gameObject.AddComponent<HeadPropertyUI>();
            headProperty.SetData(MijingCache.Instance.UICamera, MijingUIContainer.Instance.HPSliderPanel.transform, -1, true, name, -1, false);

            originalEuler = myTransform.eulerAngles;

            InitailizeHeadIcon();

            // A hidden NPC is deactivated, which also stops its Update and head bar refresh.
            if (npc.IsHidden)
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// A triggered NPC gets no icon. Otherwise the icon follows the NPC type, and types not
        /// listed get none.
        /// </summary>
        private void InitailizeHeadIcon()
        {
            icon = string.Empty;
            if (npc.HasTriggered)
            {
                return;
            }
            switch (npc.NPCType)
            {
                case MiJingNPCType.Normal:                   
                    icon = "talk";
                    break;
                case MiJingNPCType.Revive:                  
                    icon = "Copy";
                    break;
                case MiJingNPCType.Shop:                   
                    icon = "window";
                    break;
                case MiJingNPCType.Event:
                    icon = "exclamation_yellow";
                    break;
            }
        }

        public override void SetData(IMiJingEvent mijingEvent, MijingUnitConfig pConfig)
        {
            MiJingNPC npc = mijingEvent as MiJingNPC;

            base.SetData(npc, pConfig);

            this.npc = npc;
            config = pConfig;
            eventConfig = MijingCache.Instance.DictTagToEventConfig[npc.Tag];
        }
        #endregion


        #region 动作相应

        protected override void DoInUpdate()
        {
            base.DoInUpdate();
            // Refreshed every frame with the fixed values 1 and -1, so clearing icon elsewhere
            // removes the icon on the next frame.
            headProperty.ShowProperty(1, icon, -1);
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
            myTransform.eulerAngles = originalEuler;
        }

        protected override void ReceiveTriggerMsg ()
        {
            base.ReceiveTriggerMsg ();
         
            if (needTurn)
            {
                // heroPos is set by the base class trigger handler before this runs.
                MijingUnitHelper.TurnImmediately(heroPos, myTransform);
            }
           

            switch (npc.NPCType)
            {
                case MiJingNPCType.Normal:          
                    ShowBubble();                   
                    break;
                case MiJingNPCType.Revive:                  
                    ShowRevive();
                    break;
                case MiJingNPCType.Shop:                  
                    ShowShop();                    
                    break;
                case MiJingNPCType.Event:                   
                    // An event NPC with text talks first, and its event is sent later through
                    // TriggerEvent when the talk finishes. Without text the event is sent at once.
                    if (!string.IsNullOrEmpty(eventConfig.Text))
                    {
                        ShowBubble();
                    }
                    else
                    {
                        TriggerEvent();
                    }                                        
                    break;
            }
            MijingEffectHelper.DoEffect(this.gameObject, config.TriggerEvent);
            MijingEffectHelper.DoEffect(null, config.TriggerHero);
        }

        void ShowBubble()
        {
            if (!string.IsNullOrEmpty(eventConfig.Text))
            {
                MijingHelper.CreateTalk(npc.Tag, eventConfig.Text);               
            }
            else
            {
                // With no text there is nothing to show, so touch is handed back straight away.
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            }
        }

        void ShowRevive()
        {
            bool hasHurt = false;
            MiJingGamer gamer = MijingCache.Instance.DictGamerIDToData[LocalCache.Gamer.GamerID];
            for (int i = 0; i < gamer.HeroList.Count; i++)
            {
                // Only heroes with HPRatio strictly between 0 and 1 count as hurt. For example,
                // 0.4 counts, while 0 and 1 do not.
                if (gamer.HeroList[i].HPRatio > 0 && gamer.HeroList[i].HPRatio < 1)
                {
                    hasHurt = true;
                    break;
                }
            }

            if (hasHurt)
            {
                string textMonney = string.Format(TextLocation.GetText("T0027"),
                 GlobalVar.MiJingHealCost);
                Confirm.Show(TextLocation.GetText("T0028"), textMonney, OnConfirm, OnCancel);
                   
            }
            else
            {
                UIManager.ShowMessage(this, TextLocation.GetText("T0030"), false);
                // With nobody hurt, a message is shown and touch is restored just as on cancel.
                OnCancel();
            }
        }

        public void TriggerEvent()
        {
            // Only an event NPC that has not been triggered sends the trigger request; every other
            // case just restores touch.
            if (npc.NPCType != MiJingNPCType.Event || npc.HasTriggered)
            {
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            }
            else
            {
                SendTriggerEvent(string.Empty);
            }
        }

        void OnCancel()
        {
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
        }
        void OnConfirm()
        {
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            // Touch is restored before the heal request, carrying the Mijing unique ID, goes out.
            ClientHelper.SendRequest(this, GameRequestType.MiJingHealHero, new object[] { MijingCache.Instance.MijingInfo.UniqueID});
        }

        void ShowShop()
        {
            GameEvent evt = new GameEvent();
            evt.addArgs(npc.Tag);
            evt.addArgs(eventConfig.Name);
            evt.addArgs(eventConfig.Text);
            // Sent to all bound observers with the tag, name and text. Touch is not restored here.
            ClientNotifier.GetInstance().NotifyAll(GameLogType.MijingShopOpen, evt);         
        }
        #endregion

        public void OnMiJingNPCTrigger(bool hasTriggered)
        {
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);

            // Clearing icon removes the head icon from the next DoInUpdate, and the end effects
            // from the config play.
            npc.HasTriggered = hasTriggered;
            icon = string.Empty;
            MijingEffectHelper.DoEffect(this.gameObject, config.EndEvent);
            MijingEffectHelper.DoEffect(null, config.EndHero);
        }

        public void OnNPCHide()
        {
            // Sets the same data flag that StartInit checks when deciding to hide an NPC.
            npc.IsHidden = true;
            this.gameObject.SetActive(false);
        }
    }
}
