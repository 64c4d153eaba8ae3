/*
 * Drives a gear unit that can be triggered until its trigger count reaches the maximum. A click
 * shows the focus ring and checks required events and items once, latching success. The trigger
 * message either reports the gear as finished or opens a requirement panel. On close, a cleared
 * gear plays its trigger effects and sends the trigger event, after a progress bar when the config
 * gives a positive duration. TriggeTimes receives the corrected count, plays end effects, reports
 * progress and updates the effect child that is shown when the gear is exhausted.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

namespace Destiny.Mijing
{
    /// <summary>
    /// 机关控制
    /// </summary>
    public class MijingGearController : MijingItemController
    {
        private int gearState;
        private MiJingGear gear;
        private MijingUnitConfig config;
        private GameObject goFocus;


        private float curTime;// 总的时间
        private MapProgressBar bar;
        private float gearTime;
        private string gearText;

        private bool clientCanTrigger;
        /// <summary>
        /// True once TriggerTimes reaches MaxTriggerTimes; from then on the trigger message only
        /// shows a notice and restores input.
        /// </summary>
        private bool hasFinish;

        private GameObject goEffect;
        protected override void StartInit()
        {
            base.StartInit();
            goFocus = MijingUnitHelper.AddChooseEffect(this.transform, 0, this.radius);
            goFocus.SetActive(false);
        }
        public override void SetData(IMiJingEvent mijingEvent, MijingUnitConfig pConfig)
        {
            MiJingGear m = mijingEvent as MiJingGear;
            base.SetData(m, pConfig);
            this.gear = m;
            this.config = pConfig;
            this.gearTime = this.config.ListData.GetFloat(0, 0);
            this.gearText = this.config.ListData.GetString(1, string.Empty);
            this.gearText = string.Empty;
            this.gearState = 0;

            // A gear that loads already exhausted, for example 3 of 3 triggers, starts finished.
            if (gear.TriggerTimes >= gear.MaxTriggerTimes)
            {
                hasFinish = true;
            }
            Transform tEffect = myTransform.FindChild("Effect");
            if (tEffect != null)
            {
                goEffect = tEffect.gameObject;
            }
            ChangeShowGear();
        }
        void ChangeShowGear()
        {
            // The effect child is active only when the gear is exhausted: 2 of 3 hides it, 3 of 3
            // shows it.
            if (gear.TriggerTimes >= gear.MaxTriggerTimes)
            {
                if (goEffect != null)
                {
                    goEffect.SetActive(true);
                }
            }
            else
            {
                if (goEffect != null)
                {
                    goEffect.SetActive(false);
                }
            }
        }
        protected override bool ClickItem()
        {
            goFocus.SetActive(true);
            // Only events and items are checked here; success is kept, so later clicks skip the
            // checks.
            if (!clientCanTrigger)
            {
                bool flag = true;
                if (!MijingUnitHelper.CheckRequireEvent(this.gear.RequireEventTagList))
                {
                    flag = false;
                }
                if (flag && !MijingUnitHelper.CheckRequireItem(this.gear.RequireItemList))
                {
                    flag = false;
                }
                if (flag)
                {
                    clientCanTrigger = true;
                }
                return flag;
            }
            return true;
        }

        protected override void ClickOther()
        {
            base.ClickOther();
            goFocus.SetActive(false);
        }
        /// <summary>
        /// 修正机关触发次数
        /// </summary>
        /// <param name="triggerTimes">修正后的触发次数
        /// </param>
        public void TriggeTimes(int triggerTimes)
        {
            // End effects play on every count update, whether or not the gear is now exhausted.
            MijingEffectHelper.DoEffect(this.gameObject, this.config.EndEvent);
            MijingEffectHelper.DoEffect(null, this.config.EndHero);

            this.gear.TriggerTimes = triggerTimes;
            // With a maximum of 3, a count of 2 shows the trigger-count message with 2. A count of
            // 3 shows Msg_GearOpen and sets hasFinish.
            if (this.gear.TriggerTimes >= this.gear.MaxTriggerTimes)
            {
                UIManager.ShowTransMessage(this, "Msg_GearOpen");
                hasFinish = true;
            }
            else
            {
                UIManager.ShowMessage(this,string.Format(TranslationHelper.Translate("Msg_GearTriggerTimes"),this.gear.TriggerTimes));
            }
            // Input is restored after the update, and the effect child is then refreshed from the
            // new count.
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            ChangeShowGear();
        }
        protected override void ReceiveTriggerMsg()
        {
            base.ReceiveTriggerMsg();

            if (hasFinish)
            {
                UIManager.ShowMessage(this, TextLocation.GetText("T0010"));
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            }
            else
            {
                Transform inquiryContent = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandInquiryContent",MijingUIFactory.DefaultPos);

                MijingUIRequirePanel require = inquiryContent.GetComponent<MijingUIRequirePanel>();
                require.SetData(this.gear);
                require.OnCloseCallback = OnCloseCallback;
            }
        }
        private void OnCloseCallback()
        {
            // Requirements not met: input comes back without any trigger or effect.
            if (!clientCanTrigger)
            {
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
                return;
            }
            else
            {
                // Trigger effects play before the bar, so they start as soon as the panel closes.
                MijingEffectHelper.DoEffect(this.gameObject, this.config.TriggerEvent);
                MijingEffectHelper.DoEffect(null, this.config.TriggerHero);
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
        }
        void GearFinish()
        {
            SendTriggerEvent(string.Empty);
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
        }


    }
}
