/*
 * Handles a door unit that either leads to another map or, with no target tag, ends the map. The
 * config gives the target map id, the target tag and a progress-bar duration. A click checks the
 * door's required events, features, items and roles once and latches the result. The trigger
 * message then asks to leave, requests entry to the target map, or opens a requirement panel whose
 * close callback runs the progress bar or sends the trigger event. Open stores the given open
 * state and updates which door child is visible.
 */
using UnityEngine;
using System;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Mijing;

namespace Destiny.Mijing
{
    public class MijingDoorController : MijingItemController
    {
        //触发的事件
        //1）读条需要消耗的时间
        //2）读条过程中显示的文字


        private MiJingDoor door;
        private MijingUnitConfig config;

        /// <summary>
        /// Config slot 0; sent with the gamer id when entering a room.
        /// </summary>
        private int toMapID;
        /// <summary>
        /// Config slot 1; empty marks a door that leaves the map instead of leading on.
        /// </summary>
        private string toTag;
        /// <summary>
        /// Set once every client-side requirement check passes; after that, ClickItem skips the
        /// checks.
        /// </summary>
        private bool clientIsOpen;

        private float gearTime;
        private string gearText;

        private MapProgressBar bar;
        GameObject goDoor;
        private MijingDoorEffectModel doorModel;

        static Action eds;

        protected override void StartInit()
        {
            base.StartInit();
            this.radius = 0; 
        }
        public override void SetData(IMiJingEvent mijingEvent, MijingUnitConfig pConfig)
        {
            MiJingDoor m = mijingEvent as MiJingDoor;
            base.SetData(m, pConfig);
            this.door = m;
            this.config = pConfig;
            this.toMapID = this.config.ListData.GetInt(0, 0);
            this.toTag = this.config.ListData.GetString(1, string.Empty);
            this.gearTime = this.config.ListData.GetFloat(2, 0);
            this.gearText = this.config.ListData.GetString(3, string.Empty); 
            this.gearText = string.Empty;

            // The Door child is optional; without it ChangeShowDoor changes nothing.
            Transform tDoor = myTransform.FindChild("Door");
            if (tDoor != null)
            {
                goDoor = tDoor.gameObject;
                doorModel = goDoor.GetComponent<MijingDoorEffectModel>();
            }
            ChangeShowDoor();
        }

        /// <summary>
        /// 开门改变显示
        /// </summary>
        void ChangeShowDoor()
        {
            // The child is shown when the open state equals IsDoorOpenWhenShow. For example, an
            // open door with that flag false hides it, and a closed one shows it.
            if (this.door.IsOpen)
            {
                if (goDoor != null)
                {
                    if (doorModel.IsDoorOpenWhenShow)
                    {
                        goDoor.SetActive(true);
                    }
                    else
                    {
                        goDoor.SetActive(false);
                    }
                }
            }
            else
            {
                if (goDoor != null)
                {
                    if (doorModel.IsDoorOpenWhenShow)
                    {
                        goDoor.SetActive(false);
                    }
                    else
                    {
                        goDoor.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 通知开启
        /// </summary>
        /// <param name="isOpen"></param>
        public void Open(bool isOpen)
        {
            this.door.IsOpen = isOpen;
            if (this.door.IsOpen)
            {
                UIManager.ShowTransMessage(this, "Msg_DoorOpen");
            }
            ChangeShowDoor();
        }

        protected override bool ClickItem()
        {
            if (string.IsNullOrEmpty(this.toTag))
            {
                // Exit doors need no requirements, so the click always proceeds.
                MijingCache.Instance.CurrentToTag = toTag;
                return true;
            }
            if (this.door.IsOpen)
            {
                // The target tag is published only while the door is open; a closed door clears
                // it.
                MijingCache.Instance.CurrentToTag = toTag;
            }
            else
            {
                MijingCache.Instance.CurrentToTag = string.Empty;
            }
            if (!clientIsOpen)
            {
                bool flag = true;
                // Checks run in the order events, features, items, roles. Later checks are skipped
                // after the first failure, and the return value reports whether all passed.
                if (!MijingUnitHelper.CheckRequireEvent(this.door.RequireEventTagList))
                {
                    flag = false;
                }
                if (flag && !MijingUnitHelper.CheckRequireFeature(this.door.RequireFeatureList))
                {
                    flag = false;
                }
                if (flag && !MijingUnitHelper.CheckRequireItem(this.door.RequireItemList))
                {
                    flag = false;
                }
                if (flag && !MijingUnitHelper.CheckRequireRole(this.door.RequireRoleList))
                {
                    flag = false;
                }
                if (flag)
                {
                    clientIsOpen = true;
                }
                return flag;
            }
            return true;
        }

        protected override void ReceiveTriggerMsg()
        {
            base.ReceiveTriggerMsg();
            // Leaving the map: touch is restored at once, and only the confirm action broadcasts
            // MijingLeaveConfirm.
            if (string.IsNullOrEmpty(this.toTag))
            {
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
                Confirm.Show(TranslationHelper.Translate("Msg_QD"), TranslationHelper.Translate("Msg_QWJSBCMJM") + "？", () =>
                {
                    Message msg = new Message(GameLogType.MijingLeaveConfirm, 0);
                    MessageHelper.NotifyAll(msg, null);
                }, null, string.Empty, string.Empty);
                return;
            }
            // Unless the map came from the first load, the trigger becomes a request to enter the
            // target map with this gamer's id and toMapID.
            if (!MijingCache.Instance.fromFirstLoad)
            {
                GameEvent evt = new GameEvent();
                evt.addArgs(LocalCache.Gamer.GamerID);
                evt.addArgs(toMapID);
                ClientNotifier.GetInstance().Notify<MijingController>(GameLogType.MiJingEnterRoom, evt);
            }
            else
            {
                // An already open door needs no panel and triggers immediately, then restores
                // input.
                if (this.door.IsOpen)
                {
                    SendTriggerEvent(string.Empty);
                    ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
                    return;
                }
                Transform inquiryContent = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandInquiryContent",MijingUIFactory.DefaultPos);

                MijingUIRequirePanel require = inquiryContent.GetComponent<MijingUIRequirePanel>();
                // Closing the panel returns through OnCloseCallback, which decides from
                // clientIsOpen and the open state.
                require.OnCloseCallback = OnCloseCallback;
                require.SetData(door);
            }
        }
        private void OnCloseCallback()
        {
            // Requirements not met: input comes back without any trigger.
            if (!clientIsOpen)
            {
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
                return;
            }
            else if (!door.IsOpen && clientIsOpen)
            {
                if (this.gearTime > 0)
                {
                    Transform progessBarObj = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandProgressBar", MijingUIFactory.DefaultPos);
                    this.bar = progessBarObj.GetComponentInChildren<MapProgressBar>();
                    this.bar.SetData(this.gearText, this.gearTime, -1);
                    this.bar.OnTimeOut = GearFinish;
                    return;
                }
                SendTriggerEvent(string.Empty);
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            }
            else
            {
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            }
        }
        void GearFinish()
        {
            SendTriggerEvent(string.Empty);
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
        }
    }
}
