/*
 * Hero summary tab. RenewData refreshes the attribute, star and exchange boards. It then shows the
 * star board until the hero's life chart reaches its last rank, shows the exchange board from that
 * rank on, and repositions the outer table. RefreshAttribute and RefreshItemNumber are narrower
 * updates that touch one board each.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

//内藏界面Tab1：显示英雄资料与属性，培养
public class SummaryTabContent : MonoBehaviour
{

    public HeroStarBoard StarBoard;
    public HeroAttributeBoard AttributeBoard;
    public HeroExchangerBoard exchangeBoard;

    public UITable tableOuter;


    public void RenewData(Destiny.Game.Hero hero)
    {
        AttributeBoard.RenewAttribute(hero);
        StarBoard.RenewHeroLife(hero);
        exchangeBoard.RenewData(hero);
        //LifeChart满级后替换刷新区域
        if (hero.LifeChartLevel >= HeroUIHelper.GetLastChartRank(hero))
        {
            UnityHelper.SetGOActive(StarBoard, false);
            UnityHelper.SetGOActive(exchangeBoard, true);
        }
        else
        {
            UnityHelper.SetGOActive(StarBoard, true);
            UnityHelper.SetGOActive(exchangeBoard, false);
        }
        tableOuter.Reposition();
    }

    void onEnable()
    {
        tableOuter.Reposition();
    }
    /// <summary>
    /// 供对标动画刷新
    /// </summary>
    public void RefreshAttribute(Hero hero)
    {
        AttributeBoard.RenewAttribute(hero);
    }

    /// <summary>
    /// 刷新材料数量
    /// </summary>
    public void RefreshItemNumber(List<Item> itemChange)
    {
        // Only a change that includes hero fragments refreshes the star board's counts. Other item
        // changes are ignored.
        if (itemChange.Has(i => i.Data.Type == ItemType.HeroFragment))
        {
            StarBoard.RenewItemNumber();
        }   
    }
}
