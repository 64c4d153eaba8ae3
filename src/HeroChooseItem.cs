/*
 * Loop-list cell that stores the Hero it receives and passes the hero's UI data to a
 * HeroContentItem.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;

public class HeroChooseItem : LoopItem
{
    public HeroContentItem HeroContent;
    public Hero HeroData;

    public override void SetData(object obj)
    {
        HeroData = (Hero)obj;
        HeroContent.SetData((HeroData.ToUIData() as Hero_UI));
    }
}
