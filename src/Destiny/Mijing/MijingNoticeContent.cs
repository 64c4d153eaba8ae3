/*
 * Shows a notice popup with an OK button. SetAllDown fills in the current MiJing's name and a
 * translated message and sets mode 1, so closing the popup also triggers the next MiJing event.
 */
using UnityEngine;

namespace Destiny.Mijing
{
    public class MijingNoticeContent : EffectAnimator
    {
        public UILabel NameLabel;
        public UILabel InfoLabel;
        public GameObject BtnOK;


        /// <summary>
        /// With the default mode 0, OK only closes the popup.
        /// </summary>
        private int mode = 0;

        protected override void Awake()
        {
            base.Awake();
            UIEventListener.Get(BtnOK).onClick = OnCloseClick;
        }

        public void SetAllDown()
        {
            mode = 1;
            string mjName = MijingCache.Instance.MijingInfo.Data.Name;
            NameLabel.text = mjName;
            InfoLabel.text = "[" + TranslationHelper.Translate("Msg_DRYJQBJB") + "]";
        }

        void OnCloseClick(GameObject go)
        {
            Close(null);

            if (mode == 1)
            {
                MijingHelper.TriggerNextEvent();
            }
        }



    }
}
