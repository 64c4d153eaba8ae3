/*
 * Shows a hero head in the wiki with a collection state taken from the player's wiki count, and
 * reports clicks with the hero ID.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;
using System;

public class WikiHeroItem : MonoBehaviour
{
    public UISprite TypeSprite;
    public UISprite HeadSprite;
    public UISprite CommonSprite;
    public UISprite FrameSprite;
    public UILabel NumLabel;
    public GameObject GoldObj;
    public GameObject UnActiveObj;

    public Action<int> ItemClickEvent;
    private HeroSource heroData;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void SetData(HeroSource data)
    {
        heroData = data;
        TypeSprite.spriteName = "heroType_01" ;
        HeroUIHelper.SetMobIcon(HeadSprite, data.MobData.Icon);
        // A count of five or more shows the gold marker, and zero or less shows the inactive
        // overlay. Counts in between hide both and label the count unless it is 1, e.g. 3 shows 3
        // and 1 shows nothing. The label is written only in this middle case.
        var num = WikiUIHelper.GetHeroWikiNum(data.HeroID);
        if (num >= 5)
        {
            NGUITools.SetActive(GoldObj, true);
            NGUITools.SetActive(UnActiveObj, false);
        }
        else if(num <= 0)
        {
            NGUITools.SetActive(GoldObj, false);
            NGUITools.SetActive(UnActiveObj, true);
        }
        else
        {
            NumLabel.text = num != 1 ? num.ToString() : string.Empty;
            NGUITools.SetActive(GoldObj, false);
            NGUITools.SetActive(UnActiveObj, false);
        }
    }

    private void OnItemClick(GameObject go)
    {
        if (ItemClickEvent != null)
        {
            ItemClickEvent(heroData.HeroID);
        }
    }
}
