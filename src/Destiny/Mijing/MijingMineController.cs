/*
 * Mine item. On trigger it either shows a progress bar for the configured time and then asks the
 * server to resolve the mine, or asks at once when no time is configured. The server's dig reply
 * reaches SetDrop through the base class handler. SetDrop marks the mine finished and puts it in
 * the Trigger state, where Trigger removes its tag from the cache dictionaries and destroys the
 * GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Mijing;
using Destiny.Framework;

namespace Destiny.Mijing
{
    public class MijingMineController : MijingItemController
    {
        /// <summary>
        /// Stays 0 until the destroy step has run and then becomes 1, so the removal and
        /// destruction happen only once.
        /// </summary>
        private int mineState;

        private MiJingMine mine;
        private MijingUnitConfig config;
        private float curTime = 0;
        private GameObject goFocus;
        private List<Item> listItem;
        private MapProgressBar bar;

        private float gearTime;
        private string gearText;
        private GameObject goEffect;

        protected override void StartInit()
        {
            base.StartInit();

            // Selection highlight sized by the item radius. It is shown only while this mine is
            // selected.
            goFocus = MijingUnitHelper.AddChooseEffect(this.transform, 0, radius);
            goFocus.SetActive(false);
        }

        public override void SetData(IMiJingEvent mijingEvent, MijingUnitConfig pConfig)
        {
            MiJingMine mine = mijingEvent as MiJingMine;

            base.SetData(mine, pConfig);

            this.mine = mine;
            config = pConfig;

            // Entry 0 of the unit config data is the progress time in seconds; a value of 0 or
            // less means no bar is shown.
            gearTime = config.ListData.GetFloat(0, 0); 
            gearText = config.ListData.GetString(1, string.Empty);
            gearText = string.Empty;                       
            mineState = 0;
            // An optional child named Effect stays hidden until ShowMine runs on trigger.
            Transform tfEffect = myTransform.FindChild("Effect");
            if (tfEffect != null)
            {
                goEffect = tfEffect.gameObject;
                goEffect.SetActive(false);
            }
        }

        private void ShowMine()
        {
            if (goEffect != null)
            {
                goEffect.SetActive(true);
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
        }

        public void SetDrop(List<Item> items)
        {
            listItem = items;
            state = MijingItemEnum.Trigger;
            // Starting at 1 is already past the 0.5 s wait in Trigger, so the mine is removed on
            // the first Trigger frame after the drop arrives.
            curTime = 1f;

            ClientNotifier.GetInstance().Notify<MijingOperationController>(GameLogType.MijingGetTouch, null);
            finish = true;
        }

        protected override void ReceiveTriggerMsg ()
        {
            base.ReceiveTriggerMsg ();
            if (gearTime > 0)
            {
                Transform tf = MijingUIFactory.CreateNGUI("UI/Components/SecretLand/SecretLandProgressBar");
                bar = tf.GetComponentInChildren<MapProgressBar>();
                bar.SetData(gearText, gearTime);
                // When the bar times out, GearFinish sends the trigger request.
                bar.OnTimeOut = GearFinish;
            }
            else
            {
                SendTriggerEvent(string.Empty);
            }
            ShowMine();
        }

        private void GearFinish()
        {
            SendTriggerEvent(string.Empty);
        }

        protected override void Trigger()
        {
            base.Trigger();
            switch (mineState)
            {
                case 0:
                    curTime += Time.deltaTime;
                    if (curTime >= 0.5f)
                    {
                        curTime = 0;
                        mineState = 1;
                        // Removing the tag from both cache dictionaries stops lookups by tag from
                        // returning this destroyed mine.
                        if (MijingCache.Instance.DictTagToGameObject.ContainsKey(mine.Tag))
                        {
                            MijingCache.Instance.DictTagToGameObject.Remove(mine.Tag);
                        }
                        if (MijingCache.Instance.DictTagToEvent.ContainsKey(mine.Tag))
                        {
                            MijingCache.Instance.DictTagToEvent.Remove(mine.Tag);
                        }

                        if (this.gameObject != null)
                        {
                            GameObject.Destroy(this.gameObject);
                        }
                    }
                    break;
            }
        }
    }
}
