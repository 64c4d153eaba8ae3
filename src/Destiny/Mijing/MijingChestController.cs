/*
 * Drives a chest unit on the map. Clicking shows a focus ring around it. When the trigger message
 * arrives, a positive gear time from the config first runs a timed progress bar; otherwise the
 * trigger event is sent at once. SetDrop stores the received items and values, moves the base
 * state to Trigger, re-enables touch input and sets finish. Successive Trigger calls then advance
 * chestState from 0 to 3: play the next phase and warn if nothing dropped, wait until accumulated
 * frame time reaches one second, then remove the chest's tag from the cache dictionaries and
 * destroy the object.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

namespace Destiny.Mijing
{
    public class MijingChestController : MijingItemController
    {
        /// <summary>
        /// Open-sequence step used by Trigger: 0 not yet opened, 1 waiting, 2 removing, 3 done and
        /// ignored by the switch.
        /// </summary>
        private int chestState;
        private MiJingChest chest;
        private MijingUnitConfig config;
        private GameObject goFocus;
        private List<Item> listItem;
        private List<GameValue> listValue;

        /// <summary>
        /// Optional child component; Trigger checks it for null before advancing its phase.
        /// </summary>
        private PhaseItemController itemControl;
        private float curTime;// 总的时间

        private MapProgressBar bar;
        private float gearTime;
        private string gearText;

        protected override void StartInit()
        {
            base.StartInit();
            itemControl = this.myTransform.GetComponentInChildren<PhaseItemController>();
            // Focus ring sized by the base radius, hidden until the chest is clicked.
            goFocus = MijingUnitHelper.AddChooseEffect(this.transform, 0, this.radius);
            goFocus.SetActive(false);
        }
        public override void SetData(IMiJingEvent mijingEvent, MijingUnitConfig pConfig)
        {
            MiJingChest m = mijingEvent as MiJingChest;
            base.SetData(m, pConfig);
            this.chest = m;
            this.config = pConfig;
            // Config slot 0 is the progress-bar duration; 0 or less makes ReceiveTriggerMsg skip
            // the bar.
            this.gearTime = this.config.ListData.GetFloat(0, 0);
            this.gearText = this.config.ListData.GetString(1, string.Empty);
            this.gearText = string.Empty;
            this.chestState = 0;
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
        }
        /// <summary>
        /// 设置掉落
        /// </summary>
        public void SetDrop(List<Item> items, List<GameValue> values)
        {
            // Stored for Trigger, which shows Msg_Empty only when both lists are null or empty.
            this.listItem = items;
            this.listValue = values;
            this.state = Mijing.MijingItemEnum.Trigger;
            // Hands input back to the operation controller, which polls touches only in its
            // GetTouch state.
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            this.finish = true;
        }
        protected override void ReceiveTriggerMsg()
        {
            base.ReceiveTriggerMsg();
            if (this.gearTime > 0)
            {
                Transform progessBarObj = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandProgressBar", MijingUIFactory.DefaultPos);
                this.bar = progessBarObj.GetComponentInChildren<MapProgressBar>();
                this.bar.SetData(this.gearText, this.gearTime, 1);
                this.bar.OnTimeOut = GearFinish;
                return;
            }
            base.SendTriggerEvent(string.Empty);
        }
        void GearFinish()
        {
            base.SendTriggerEvent(string.Empty);
        }
        /// <summary>
        /// 触发状态
        /// </summary>
        protected override void Trigger()
        {
            base.Trigger();
            switch (this.chestState)
            {
                case 0:
                    if (itemControl != null)
                    {
                        itemControl.NextPhase();
                    }
                    chestState = 1;
                    curTime = 1f;
                    // A drop with only values, or only items, does not count as empty.
                    if ((this.listItem == null || listItem.Count == 0) && (this.listValue == null || listValue.Count == 0))
                    {
                        UIManager.ShowTransMessage(this, "Msg_Empty");
                    }
                    chestState = 1;
                    // curTime ends at zero here, so state 1 waits a full second of summed
                    // Time.deltaTime; at 60 frames per second that is about 60 calls.
                    curTime = 0f;
                    break;
                case 1:
                    curTime += Time.deltaTime;
                    if (curTime >= 1f)
                    {
                        chestState = 2;
                    }
                    break;
                case 2:
                    chestState = 3;
                    // Both removals are guarded, so a tag already removed elsewhere does not
                    // throw.
                    if (MijingCache.Instance.DictTagToGameObject.ContainsKey(chest.Tag))
                    {
                        MijingCache.Instance.DictTagToGameObject.Remove(chest.Tag);
                    }
                    if (MijingCache.Instance.DictTagToEvent.ContainsKey(chest.Tag))
                    {
                        MijingCache.Instance.DictTagToEvent.Remove(chest.Tag);
                    }
                    if (this.gameObject != null)
                    {
                        Destroy(this.gameObject);
                    }
                    break;
                default:
                    break;
            }
        }

    }
}
