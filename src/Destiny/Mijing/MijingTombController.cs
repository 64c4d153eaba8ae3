/*
 * Controls a tomb marker for a gamer: it shows a focus ring while selected, hides the ring when
 * something else is clicked, and accepts every click.
 */
using Destiny.Framework;
using UnityEngine;
using Destiny;
using Destiny.Mijing;
using Destiny.Core;

namespace Destiny.Mijing
{
    public class MijingTombController:MijingItemController
    {
        private int chestState; //1，准备开箱 2，正在开箱 3，已开箱
        private GameObject goFocus;
        private MapProgressBar bar;
        string gamerID;
        

        protected override void StartInit()
        {
            base.StartInit();
            goFocus = MijingUnitHelper.AddChooseEffect(this.transform, 0, radius);
            goFocus.SetActive(false);
        }

        /// <summary>
        /// Records which gamer this tomb stands for.
        /// </summary>
        public void Init(string pGamerID)
        {
            gamerID = pGamerID;
            chestState = 0;
        }

        protected override bool ClickItem()
        {
            // The base result is discarded, so the tomb always counts as clickable.
            base.ClickItem();
        
            goFocus.SetActive(true);
            return true;
        }

        protected override void ClickOther()
        {
            base.ClickOther();
            goFocus.SetActive(false);
        }

        public void Revive()
        {
        }

        protected override void Trigger()
        {
            base.Trigger();
        }
	}
}
