/*
 * Shows one hero slot in the team bar: its icon, its HP bar and a dead marker scaled in when
 * HPRatio is 0 or below. The hero and display are stored for click handlers.
 */
using UnityEngine;
using Destiny.Game;

namespace Destiny.Mijing
{
    public class MijingUIHPHero : MonoBehaviour
    {
        public HeroContentItem HeroIcon;
        public ProgressBar HPBar;
        public UISprite DeadIcon;

        public bool IsDead;
        public HPHero HPHero;
        public HeroDisplay HeroDisplay;

        public void SetData(HPHero mjHero, HeroDisplay display)
        {
            this.HPHero = mjHero;
            this.HeroDisplay = display;
            // IsDead makes the team bar's click handler refuse to open the change-hero view for
            // this hero.
            IsDead = mjHero.HPRatio <= 0;

            HeroIcon.SetData(new Hero_UI(display, HeroUIType.Normal));
            HPBar.SetValue((float)mjHero.HPRatio);
            DeadIcon.transform.localScale = mjHero.HPRatio <= 0 ? Vector3.one: Vector3.zero;
        }
    }
}
