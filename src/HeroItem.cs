/*
 * Hero list cell that fills a HeroContentItem and adjusts its extra controls by UI type. Normal
 * entries show the name and refresh a red point after a short delay. UnGetList entries hide the
 * name, show fragment progress, and show the get button only when enough fragments are held.
 * IsGetted reports only whether SetData has stored data.
 */
using Destiny;
using Destiny.Framework;
using UnityEngine;
using Destiny.Game;

public class HeroItem : LoopItem, IDataFill, IHeroUIComponent
{
    public UILabel NameTxt;
    public UILabel FragmentTxt;
    public GameObject BtnGetObj;
    public GameObject BtnUnGetObj;
    public UISlider FragmentProgressBar;
    public HeroContentItem heroContentItem;
    public RedPointControl redPoint;
    private SliderTrigger sliderTrigger;

    public Hero_UI HeroData;
    public int HeroID;
    public int GetID()
    {
        return HeroData.HeroID;
    }
    public bool IsGetted
    {
        get { return HeroData != null; }
    }
    void Start()
    {

    }
    public override void SetData(object obj)
    {
        Hero_UI hero = (Hero_UI)obj;
        _setHeroData(hero);
    }
    void _setHeroData(Hero_UI hero)
    {
        HeroID = hero.HeroID;
        HeroData = hero;
        heroContentItem.SetData(hero);
        NameTxt.text = hero.Data.Name;
        if (hero.UIType == HeroUIType.Normal)
        {
            NGUITools.SetActive(NameTxt.gameObject, true);
            NGUITools.SetActive(BtnGetObj, false);
            NGUITools.SetActive(BtnUnGetObj, false);
            // Invoke runs delayToRefreshPoint by name 0.2 seconds later, so renaming that method
            // silently breaks the call.
            Invoke("delayToRefreshPoint", 0.2f);
        }
        else if (hero.UIType == HeroUIType.UnGetList)
        {
            int neednum = hero.Data.FragmentItemNumber;
            int holdnum = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, hero.Data.FragmentItemID);
            FragmentTxt.text = holdnum + "/" + neednum;
            // For example, 3 held of 10 needed shows "3/10" with the bar at 0.3.
            FragmentProgressBar.value = holdnum * 1.0f / neednum;
            NGUITools.SetActive(NameTxt.gameObject, false);
            bool cangain = holdnum >= neednum;
            redPoint.RefreshUnGetHero(cangain);
            if (cangain)
            {
                NGUITools.SetActive(BtnGetObj, true);
                NGUITools.SetActive(BtnUnGetObj, false);
            }
            else
            {
                NGUITools.SetActive(BtnUnGetObj, true);
                NGUITools.SetActive(BtnGetObj, false);
            }
        }
    }

    void delayToRefreshPoint()
    {
        if (HeroData != null)
            redPoint.RefreshSingleHero(HeroData.Hero);
    }

    public void RefreshRedPoint()
    {
        if (HeroData != null)
            redPoint.RefreshSingleHero(HeroData.Hero);
    }

    public void RenewFashion(int fashionID)
    {
        // Only updates the stored data; the cell is not redrawn.
        if (HeroData != null)
            HeroData.FashionID = fashionID;
    }

    /// <summary>
    /// Always reads false and ignores writes.
    /// </summary>
    public bool Using
    {
        set
        {
        }
        get
        {
            return false;
        }
    }
}
