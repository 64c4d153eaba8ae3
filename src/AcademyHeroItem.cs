/*
 * Fills a loop-list entry with a hero's icon and name and keeps the fragment progress bar hidden;
 * IsSelected shows or hides the selection marker.
 */
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class AcademyHeroItem : Destiny.Game.LoopItem
    {
        //道具图标
        public HeroContentItem heroItem;
        public UILabel TxtHeroName;
        public UISlider fragProgressBar;
        public UILabel TxtFragmentNum;
        public Transform transSelect;

        [HideInInspector]
        public Hero_UI HeroUIData;

        public override void SetData(object obj)
        {
            Hero_UI ui = (Hero_UI)obj;
            HeroUIData = ui;
            // A null entry is stored as null HeroUIData, and the previous display is left as it
            // was.
            if (ui == null)
            {
                return;
            }

            NGUITools.SetActive(fragProgressBar.gameObject, false);

            //设置英雄图标
            heroItem.SetData(ui);

            //设置英雄名称
            TxtHeroName.text = ui.Data.Name;
        }

        public bool IsSelected
        {
            set
            {
                // The property can only be set; scaling to zero hides the marker while its object
                // stays active.
                transSelect.localScale = value ? Vector3.one : Vector3.zero;
            }
        }
    }
