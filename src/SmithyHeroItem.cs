/*
 * List cell for a hero in the smithy. It shows the hero card, a red point from SmithyUIHelper's
 * equipment check and a selection mark. Clicks on the card are reported through OnHeroClickEvent.
 */
using Destiny.Game;
using System;
using UnityEngine;

public class SmithyHeroItem : MonoBehaviour,IDataFill
{
    public HeroContentItem heroItem;
    public Transform transSelect;
    public Transform transRedpoint;
    public Hero heroData;

    public Action<SmithyHeroItem> OnHeroClickEvent;
    void Start()
    {
        UIEventListener.Get(heroItem.gameObject).onClick = OnHeroClick;
    }

    public void SetData(object obj)
    {
        heroData = (Hero)obj;
        RefreshDisplay();
    }

    #region 可重复执行

    /// <summary>
    /// Redraws the stored hero, which re-evaluates its red point.
    /// </summary>
    public void RenewData()
    {
        RefreshDisplay();
    }

    #endregion

    private void RefreshDisplay()
    {
        if (heroData == null)
        {
            return;
        }
        heroItem.SetData(heroData.ToUIData() as Hero_UI);

        var redpoint = SmithyUIHelper.IsHeroHasEquipRedPoint(heroData);

        if (transRedpoint != null)
        {
            // Marks are hidden by scaling them to zero, not by deactivating them.
            transRedpoint.localScale = !redpoint ? Vector3.zero : Vector3.one;
        }
    }

    public void SetSelected(bool isSelect)
    {
        if (transSelect != null)
        {
            transSelect.localScale = !isSelect ? Vector3.zero : Vector3.one;
        }

    }

    private void OnHeroClick(GameObject go)
    {
        if (OnHeroClickEvent != null)
        {
            OnHeroClickEvent.Invoke(this);
        }
    }

   
}
