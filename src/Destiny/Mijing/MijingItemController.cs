/*
 * Base behaviour for clickable items in a Mijing room. Each instance registers with ClientNotifier
 * in Start and unregisters in OnDestroy, and every observer handler ignores events whose name
 * argument differs from this GameObject's name. A click moves the local hero toward the item and
 * puts the item in WaitPlayer. The trigger event then either hands control to the subclass through
 * ReceiveTriggerMsg or switches to the Trigger state. Subclasses call SendTriggerEvent to ask the
 * server to resolve the item, Update resends that request once after three seconds, and each
 * server reply clears MijingCache.IsTriggeringItemEvent before being passed to the matching
 * subclass by downcast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Mijing;
using Destiny.Game;
using Destiny;
using Destiny.Framework;

namespace Destiny.Mijing
{
    public class MijingItemController : MonoBehaviour  
    {
        protected Transform myTransform;
        /// <summary>
        /// Update acts on only two values, WaitPlayer and Trigger; subclasses may also set Trigger
        /// or None themselves.
        /// </summary>
        protected MijingItemEnum state;
        protected float radius;
        protected MiJingEventType EventType;

        protected Vector3 heroPos;

        /// <summary>
        /// Set once the item's outcome is settled. While it is true, clicks no longer make the item
        /// the pending trigger target and OnMijingTriggerItem is ignored.
        /// </summary>
        protected bool finish = false;
        /// <summary>
        /// Set on click and cleared once MijingCache.TouchName names another object, so ClickOther
        /// runs once each time the selection is lost.
        /// </summary>
        private bool hasClicked = false;
        
        /// <summary>
        /// Stays true from SendTriggerEvent until the pending flag is cleared by a reply, a second
        /// timeout ends retrying, or OnFail runs.
        /// </summary>
        private bool triggerSendMsg = false;
        private float triggerTimeOut = 0f;
        private string triggerParam = string.Empty;
        /// <summary>
        /// Counts three-second timeouts for the current request; the second timeout stops retrying.
        /// </summary>
        private int triggerTimeOutTimes;

        /// <summary>
        /// Runs before Start, so myTransform and the initial state are ready before StartInit or
        /// any observer call.
        /// </summary>
        void Awake()
        {
            myTransform = this.transform;
            state = MijingItemEnum.None;
            finish = false;
        }
        void Start()
        {
            // Binding is what lets the [Observer] methods below receive notifications, and
            // OnDestroy undoes it. StartInit runs only after binding.
            ClientNotifier.GetInstance().Bind<MijingItemController>(this);
            StartInit();
        }

        protected virtual void StartInit()
        {
            radius = MijingUnitHelper.GetRadius(this.gameObject);
        }

        void Update()
        {
            // While the room is being left, nothing below runs, including the retry timer and
            // DoInUpdate.
            if (MijingCache.Instance.Leaving)
            {
                return;
            }            
            switch (state)
            {
                case MijingItemEnum.WaitPlayer:
                    CheckState();
                    break;
                case MijingItemEnum.Trigger:
                    Trigger();
                    break;
            }

            if (hasClicked)
            {
                // TouchName holds the most recently touched object. Once it names something else,
                // this item drops its selection and the subclass hides its highlight.
                if (MijingCache.Instance.TouchName != this.name)
                {
                    hasClicked = false;
                    ClickOther();
                }
            }

            //重复触发思路,transition触发时,会调用网络协议,如果返回时间大于3秒未返回,则重新再调用一次协议
            if (triggerSendMsg)
            {
                if (!MijingCache.Instance.IsTriggeringItemEvent)// SendTriggerEvent成功防止返回慢(3秒),以至于返回后又重复发起了SendTriggerEvent
                {
                    triggerSendMsg = false;
                    // Returning here also skips DoInUpdate for this one frame.
                    return;
                }
                triggerTimeOut += Time.deltaTime;
                // Timeline: the request goes out at 0 s. At 3 s the count becomes 1 and the
                // request is resent, which restarts the timer. At 6 s the count becomes 2,
                // retrying stops and MijingController gets ReloginSuccess. If the resend is
                // refused because fromFirstLoad is false, the timer is not reset, so the next
                // frame already gives up.
                if (triggerTimeOut >= 3f)
                {
                    triggerTimeOutTimes += 1;
                    if (triggerTimeOutTimes >= 2)
                    {
                        triggerSendMsg = false;
                        triggerTimeOutTimes = 0;
                        triggerTimeOut = 0;
                       
                        ClientNotifier.GetInstance().Notify<MijingController>(GameLogType.ReloginSuccess, null);
                    }
                    else
                    {
                        SendTriggerEvent(triggerParam);
                    }
                }
            }
            else
            {
                // Keeps the count at zero between requests, so each new request gets its own
                // resend.
                triggerTimeOutTimes = 0;
            } 
             

            DoInUpdate();
        }        

        private void CheckState()
        {
            // A pending event type reset to None elsewhere ends the wait, and the item drops back
            // to None.
            if (MijingCache.Instance.TriggerEventType == MiJingEventType.None)
            {
                state = MijingItemEnum.None;
            }
        }

        /// <summary>
        /// Records the event type that a click publishes to MijingCache, then plays the config's
        /// start effect. Subclasses call this before storing their own data.
        /// </summary>
        public virtual void SetData(IMiJingEvent mijingEvent, MijingUnitConfig pConfig)
        {
            EventType = mijingEvent.Type;
            MijingEffectHelper.DoEffect(gameObject, pConfig.StartEvent);
        }

        /// <summary>
        /// Subclass hooks and when they run. ClickOther runs on losing the selection. Trigger runs
        /// every frame in the Trigger state. ClickItem runs on a click made while no trigger
        /// request is pending. ReceiveTriggerMsg runs when the trigger event arrives with
        /// fromFirstLoad set. DoInUpdate runs every frame.
        /// </summary>
        protected virtual void ClickOther() { }

        protected virtual void Trigger() { }

        protected virtual bool ClickItem() { return true; }

        protected virtual void ReceiveTriggerMsg() { }

        protected virtual void DoInUpdate() { }

        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind<MijingItemController>(this);
        }

        #region 事件响应
        [Observer(GameLogType.MijingClickItem)]
        public void OnMijingClickItem(GameEvent evt)
        {
            string clickName = evt.GetString(0);
            if (clickName != this.name)
            {
                return;
            }
            // A finished item still gets the selection and the hero move below, but it no longer
            // becomes the pending trigger target.
            if (!finish)
            {
                state = MijingItemEnum.WaitPlayer;
                MijingCache.Instance.TriggerEventType = EventType;
            }
            hasClicked = true;
            if (!MijingCache.Instance.IsTriggeringItemEvent)// SendTriggerEvent成功防止返回慢(3秒),以至于返回后又重复发起了SendTriggerEvent
            {
                ClickItem();
            }
            // MijingPlayerController receives, in this order: the item position, this item's
            // radius, its name, the local gamer ID and a true flag.
            GameEvent evtTmp = new GameEvent();
            evtTmp.addArgs(myTransform.position);  
            evtTmp.addArgs(radius);
            evtTmp.addArgs(this.name);
            evtTmp.addArgs(LocalCache.Gamer.GamerID);
            evtTmp.addArgs(true);
            ClientNotifier.GetInstance().Notify<MijingPlayerController>(GameLogType.MijingMyMove, evtTmp);
        }

        [Observer(GameLogType.MijingTriggerItem)]
        public void OnMijingTriggerItem(GameEvent evt)
        {
            string triggerName = evt.GetString(0);
            if (triggerName != this.name)
            {
                return;
            }
            if (finish)
            {
                return;
            }
            // Argument 1 is the hero position, kept for subclasses; the NPC, for example, uses it
            // to turn toward the hero.
            heroPos = evt.GetObj<Vector3>(1);
            // Touch input is blocked here. Subclasses restore it with MijingGetTouch once their
            // handling ends.
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingCannotTouch, null);

            if (MijingCache.Instance.fromFirstLoad)
            {
                ReceiveTriggerMsg();// 秘境从服务器刷新出来收到的第一个TransationEvent
            }
            else
            {
                // Without fromFirstLoad the item does not call ReceiveTriggerMsg. It only enters
                // the Trigger state, so Trigger is called every frame.
                state = MijingItemEnum.Trigger;
            }
        }

        [Observer(GameLogType.MiJingDoorOpen)]
        public void OnMiJingDoorOpen(GameEvent evt)
        {
            string triggerName = evt.getArgs()[0].ToString();
            bool success = evt.GetBool(1);
            if (this.name != triggerName)
            {
                return;
            }
            // A server reply for this item ends the pending request, and Update stops the retry
            // timer on its next frame.
            MijingCache.Instance.IsTriggeringItemEvent = false;

            // The reply is acted on only when this instance is a door controller.
            MijingDoorController script = this as MijingDoorController;
            if (script != null)
            {
                script.Open(success);
            }
        }

        [Observer(GameLogType.MiJingPickChest)]
        public void OnMiJingPickChest(GameEvent evt)
        {
            string triggerName = evt.getArgs()[0].ToString();
            if (this.name != triggerName)
            {
                return;
            }
            MijingCache.Instance.IsTriggeringItemEvent = false;
            List<Item> items = evt.GetObj<List<Item>>(1);
            List<GameValue> itemGameValues = evt.GetObj<List<GameValue>>(2);

            MijingChestController script = this as MijingChestController;
            script.SetDrop(items, itemGameValues);
        }

        [Observer(GameLogType.MiJingDigMine)]
        public void OnMiJingDigMine(GameEvent evt)
        {
            string triggerName = evt.getArgs()[0].ToString();
            if (this.name != triggerName)
            {
                return;
            }
            MijingCache.Instance.IsTriggeringItemEvent = false;
            List<Item> items = evt.GetObj<List<Item>>(1);

            MijingMineController script = this as MijingMineController;
            script.SetDrop(items);
        }

        [Observer(GameLogType.MiJingGearTrigger)]
        public void OnMiJingGearTrigger(GameEvent evt)
        {
            string triggerName = evt.getArgs()[0].ToString();
            if (this.name != triggerName)
            {
                return;
            }
            MijingCache.Instance.IsTriggeringItemEvent = false;
            int triggerTimes = (int)evt.getArgs()[1];

            MijingGearController script = this as MijingGearController;
            script.TriggeTimes(triggerTimes);
        }

        [Observer(GameLogType.MiJingBattleMemberChange)]
        public void OnMiJingBattleMemberChange(GameEvent evt)
        {
            // This reply carries the item name in argument 1, not argument 0.
            string triggerName = evt.getArgs()[1].ToString();
            if (this.name != triggerName)
            {
                return;
            }
            MijingCache.Instance.IsTriggeringItemEvent = false;

            MijingMonsterController script = this as MijingMonsterController;
            script.OnMiJingBattleMemberChange();
        }

        [Observer(GameLogType.MiJingMonsterChange)]
        public void OnMiJingMonsterChange(GameEvent evt)
        {
            // The monster, NPC, talk-finish and hide handlers from here on do not clear
            // IsTriggeringItemEvent.
            string triggerName = evt.getArgs()[0].ToString();
            if (this.name != triggerName)
            {
                return;
            }
            MiJingMonster monster = (MiJingMonster)evt.getArgs()[1];

            MijingMonsterController script = this as MijingMonsterController;
            script.OnMiJingMonsterChange(monster);
        }

        [Observer(GameLogType.MiJingNPCTrigger)]
        public void OnMiJingNPCTrigger(GameEvent evt)
        {
            string triggerName = evt.getArgs()[0].ToString();
            if (this.name != triggerName)
            {
                return;
            }
            bool hasTriggered = (bool)evt.getArgs()[1];

            MijingNpcController script = this as MijingNpcController;
            script.OnMiJingNPCTrigger(hasTriggered);
        }

        [Observer(GameLogType.MijingTalkFinish)]
        public void OnMijingTalkFinish(GameEvent evt)
        {
            string triggerName = evt.getArgs()[0].ToString();
            if (this.name != triggerName)
            {
                return;
            }

            MijingNpcController script = this as MijingNpcController;
            script.TriggerEvent();
        }

        [Observer(GameLogType.MiJingEventHide)]
        public void OnMiJingEventHide(GameEvent evt)
        {
            string triggerName = evt.getArgs()[0].ToString();
            if (this.name != triggerName)
            {
                return;
            }

            MijingNpcController script = this as MijingNpcController;
            script.OnNPCHide();
        }

        [Observer(GameLogType.Fail)]
        public void OnFail(GameEvent evt)
        {          
            // The event is not filtered by name, so any bound item that receives it drops its
            // retry state, clears the pending flag and restores touch input.
            triggerTimeOutTimes = 0;
            triggerTimeOut = 0;
            triggerSendMsg = false;                
            MijingCache.Instance.IsTriggeringItemEvent = false;
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
        }
        #endregion

        /// <summary>
        /// Nothing is sent unless fromFirstLoad is set. The this != null test uses Unity's
        /// overloaded equality, so a destroyed component does not send.
        /// </summary>
        protected void SendTriggerEvent(string param = "")
        {
            if (MijingCache.Instance.fromFirstLoad && this != null)
            {
                // Sets up the retry watch in Update. The parameter is kept so that a resend
                // repeats the same request.
                triggerSendMsg = true;
                triggerTimeOut = 0;
                triggerParam = param;
                MijingCache.Instance.IsTriggeringItemEvent = true;
                // The request arguments are the Mijing unique ID, the current room ID, this item's
                // name and the parameter.
                ClientHelper.SendRequest(this, GameRequestType.MiJingTriggerEvent, new object[] { MijingCache.Instance.MijingInfo.UniqueID,
                MijingCache.Instance.CurRoom.RoomID, this.name, param });
            }
        }
    }
}
