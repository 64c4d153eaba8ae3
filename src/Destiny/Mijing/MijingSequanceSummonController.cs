/*
 * Handles a clickable item that needs a required sequence before it can be triggered. A click
 * shows the focus ring and checks the requirement through MijingUnitHelper, remembering a success.
 * When the trigger message comes back, a requirement panel opens. Closing the panel either returns
 * touch input or sends the trigger, at once or after a timed progress bar.
 */
using Destiny.Framework;
using UnityEngine;
using Destiny;
using Destiny.Mijing;

namespace Destiny.Mijing
{
    public class MijingSequanceSummonController:MijingItemController
    {
        private int summonState; //1，准备援救 2，援救 3，已援救
        private Destiny.Game.MiJingSequanceSummon sequanceSummon;
        private Destiny.Game.MijingUnitConfig config;
        private float curTime;
        private GameObject goFocus;
        private MapProgressBar bar;
        private float gearTime;
        private string gearText;
        /// <summary>
        /// Latched true by the first click that passes the requirement check; later clicks skip the
        /// check.
        /// </summary>
        private bool clientCanTrigger;

        protected override void StartInit()
        {
            base.StartInit();
            goFocus = MijingUnitHelper.AddChooseEffect(this.transform, 0, radius);
            goFocus.SetActive(false);
        }

        public override void SetData(Destiny.Game.IMiJingEvent mijingEvent, Destiny.Game.MijingUnitConfig pConfig)
        {
            Destiny.Game.MiJingSequanceSummon data = mijingEvent as Destiny.Game.MiJingSequanceSummon;
            base.SetData(data, pConfig);
            this.sequanceSummon = data;
            config = pConfig;
            // Config slot 0 is the progress bar duration; 0 or less sends the trigger as soon as
            // the panel closes.
            this.gearTime = LinqHelper.GetFloat(config.ListData, 0, 0);
            this.gearText = LinqHelper.GetString(config.ListData, 1, string.Empty);
            gearText = string.Empty;
            summonState = 0;
        }

        protected override bool ClickItem()
        {
            goFocus.SetActive(true);
            if (!clientCanTrigger)
            {
                bool result = true;
                if (!MijingUnitHelper.CheckRequireSequance(sequanceSummon.SummonList))
                {
                    result = false;
                }

                if (result)
                {
                    clientCanTrigger = true;
                }
                return result;
            }
            else
            {
                return true;
            }
        }

        protected override void ClickOther()
        {
            base.ClickOther();
            goFocus.SetActive(false);
        }

        private void GearFinish()
        {
            SendTriggerEvent(string.Empty);
            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
        }

        protected override void ReceiveTriggerMsg()
        {
            base.ReceiveTriggerMsg();

            // Closing the panel calls OnCloseCallback, which decides the next step.
            Transform temp = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandInquiryContent", MijingUIFactory.DefaultPos);
            var panel = temp.GetComponent<MijingUIRequirePanel>();
            panel.SetData(this.sequanceSummon);
            panel.OnCloseCallback = OnCloseCallback;
        }

        /// <summary>
        /// Every branch ends by returning touch input through MijingGetTouch; in the timed branch
        /// this happens only when the bar times out.
        /// </summary>
        private void OnCloseCallback()
        {
            if(!clientCanTrigger)
            {
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            }
            else if (gearTime > 0)
            {
                Transform temp = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandProgressBar", MijingUIFactory.DefaultPos);
                bar = temp.GetComponentInChildren<MapProgressBar>();
                bar.SetData(gearText, gearTime, -1);
                bar.OnTimeOut = GearFinish;
            }
            else
            {
                SendTriggerEvent(string.Empty);
                ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            }
        }
	}
}
