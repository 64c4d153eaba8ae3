using System;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The hero list of the hero window: the owned heroes first, then those not yet owned; a click
/// hands the hero's Hero_UI to HeroClick.
/// </summary>
public class HeroList : MonoBehaviour
{
    public LoopGrid GridOuter;

    public Action<object> HeroClick;

    public List<Hero_UI> AllGettedHeroList = new List<Hero_UI>();
    public List<Hero_UI> AllUngetHeroList = new List<Hero_UI>();

    public void SetHeroList(List<Hero> heroList)
    {
        AllGettedHeroList = heroList.ToHeroListUI();
    }

    public void SetUnGetHeroList(List<HeroSource> heroList)
    {
        AllUngetHeroList = heroList.ToHeroListUI();
    }

    /// <summary>
    /// Lays the list out again from the owned and not owned heroes.
    /// </summary>
    public void RedrawHeroList()
    {
        List<Hero_UI> list = new List<Hero_UI>(AllGettedHeroList);
        list.AddRange(AllUngetHeroList);
        GridOuter.ItemClickEvent = OnItemClick;
        GridOuter.UpdateListItem<Hero_UI>(list);
    }

    /// <summary>
    /// Shows the items again; with a hero, only its item.
    /// </summary>
    public void RenewHeroItem(Hero hero)
    {
        foreach (HeroItem item in GridOuter.GetItemList<HeroItem>())
        {
            if (item.HeroData != null && (hero == null || item.HeroData.HeroID == hero.HeroID))
            {
                // The item's copy (also the list's data, refilled when the list shows again) takes its hero as he is now.
                item.HeroData.Renew();
                item.SetData(item.HeroData);
            }
        }
    }

    /// <summary>
    /// The hero changed fashion; its item shows it again.
    /// </summary>
    public void RenewHeroFashion(int heroID, int fashionID)
    {
        RenewHeroItem(HeroHelper.GetHero(LocalCache.Gamer, heroID));
    }

    void OnItemClick(GameObject go)
    {
        HeroItem item = go.GetComponent<HeroItem>();
        if (item != null && HeroClick != null) HeroClick(item.HeroData);
    }
}
