using System;
using System.Collections.Generic;
using Destiny.Game;
using UnityEngine;

// One hero to choose from for an expedition, marked when chosen; a click hands it to the list.
public class HeroChooseContentItem : MonoBehaviour, IDataFill
{
    public HeroContentItem HeroItem;
    public GameObject goSelected;

    public Action<HeroChooseContentItem> OnHeroClick;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public void SetData(object obj)
    {
        Hero hero = obj as Hero;
        if (hero == null) return;
        HeroItem.SetData(hero.ToUIData() as Hero_UI);
    }

    public void RenewStatus(List<Hero> selectHeros)
    {
        UnityHelper.SetGOActive(goSelected, selectHeros != null && selectHeros.Contains(HeroItem.HeroData));
    }

    private void OnItemClick(GameObject go)
    {
        if (OnHeroClick != null) OnHeroClick(this);
    }
}
