/*
 * Popup that shows a defeated boss's name. Clicks on the dark background are ignored until the
 * opening animation finishes; after that, a click closes the popup and moves the event chain on.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Mijing
{
    public class MijingBossKillContent : EffectAnimator
    {
        public UILabel NameLabel;
        public GameObject BlackBG;
        bool isAnmPlayed = false;
        void Start()
        {
            UIEventListener.Get(BlackBG).onClick = OnBackClick;
        }

        public void SetBossName(string Name)
        {
            NameLabel.text = Name;
        }

        public override void OnOpenFinished()
        {
            base.OnOpenFinished();
            isAnmPlayed = true;
        }

        void OnBackClick(GameObject go)
        {
            // isAnmPlayed becomes true only in OnOpenFinished, so taps during the opening
            // animation do nothing.
            if (!isAnmPlayed)
                return;
            this.Close(null);
            MijingHelper.TriggerNextEvent();
        }
    }
}
