/*
 * One hero cell that takes either a LendHero_UI through SetData(object) or a ShadowHeroHire
 * through its overload. It shows the hero and its fighting power and reports clicks through
 * OnClickAction.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using System;
using Destiny.Core;

public class HireHeroContentItem : MonoBehaviour,IDataFill {

    public HeroContentItem heroItem;
    public UILabel txtFighting;

    /// <summary>
    /// 点击事件
    /// </summary>
    public Action<HireHeroContentItem> OnClickAction;

    private LendHero_UI heroUIData;

    public int HeroID
    {
        get
        {
            // Falls back to 0 until SetData(object) has stored data; the ShadowHeroHire overload
            // does not set heroUIData.
            return heroUIData == null ? 0 : heroUIData.Hero.HeroID;
        }
    }

    public Hero_UI HeroUIData
    {
        get
        {
            return heroUIData == null ? null : heroUIData.Hero.ToUIData() as Hero_UI; 
        }
    }

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = onItemClick;
    }

    public void SetData(object obj)
    {
        heroUIData = (LendHero_UI)obj;
        if (heroUIData == null)
        {
            UnityHelper.SetGOActive(this, false);
            return;
        }

        UnityHelper.SetGOActive(this, true);
        heroItem.SetData(heroUIData.Hero.ToUIData() as Hero_UI);
        // Lent heroes are shown selected, and onItemClick ignores them.
        heroItem.IsSelected = heroUIData.IsLended;
        txtFighting.text = heroUIData.Hero.Fighting.ToString();
    }

    public void SetData(ShadowHeroHire hireHero)
    {
        // A null entry or hero leaves the cell as it was instead of hiding it.
        if(hireHero != null && hireHero.Hero != null)
        {
            heroItem.SetData(hireHero.Hero.ToUIData() as Hero_UI);
            txtFighting.text = hireHero.Hero.Fighting.ToString();
        }
    }

    void onItemClick(GameObject go)
    {
        if (heroUIData != null && heroUIData.IsLended) return;

        if(OnClickAction != null)
        {
            OnClickAction(this);
        }
    }
}
