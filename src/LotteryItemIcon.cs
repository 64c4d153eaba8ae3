/*
 * Displays one drawn reward inside the result animation. SetData shows either an item icon or a
 * hero portrait, and Play starts the reveal animator and a glow chosen by rarity. OnAnimationEnd
 * reports this icon's Index through OnEndHandler so the owner can play the next icon. Reset
 * rewinds the animator so the icon can be pooled and reused.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画播放之下的图标的制作
/// </summary>
public class LotteryItemIcon : MonoBehaviour, IDataFill
{
    public ItemIcon itemIcon;
    public HeroContentItem heroIcon;
    Animator lotterAnimator;
    Item item;

    public GameObject yellowEffect;
    public GameObject blueEffect;
    public GameObject PurpleEffect;
    public System.Action<int,bool> OnEndHandler;


    /// <summary>
    /// Returns zero, and ItemData returns null, when no item is set, which is the state Reset
    /// leaves behind.
    /// </summary>
    public int ItemID { get { return item == null ? 0 : item.ItemID; } }

    public ItemSource ItemData { get { return item == null ? null : item.Data; } }

    public int Index;

    void Awake()
    {
        lotterAnimator = GetComponent<Animator>();
        itemIcon.tipPosition = TipPosition.LeftTop;
        UIEventListener.Get(heroIcon.gameObject).onPress = OnHeroPress;
    }

    public void SetData(object obj)
    {
        item = (Item)obj;
        // A null item returns before any visuals change, so the previous icon and glows stay as
        // they were.
        if (item == null) return;
        if (item.Data.Type != ItemType.Hero)
        {
            NGUITools.SetActive(heroIcon.gameObject, false);
            NGUITools.SetActive(itemIcon.gameObject, true);
            itemIcon.SetData(item);
            itemIcon.NeedNum = true;

            itemIcon.ShowTip = true;
            itemIcon.tipPosition = TipPosition.Crosswise;
        }
        else
        {
            NGUITools.SetActive(heroIcon.gameObject, true);
            NGUITools.SetActive(itemIcon.gameObject, false);
            var hero = SourceCache<HeroSource>.GetSource(item.Data.HeroID);
            heroIcon.SetData(new Hero_UI(hero, HeroUIType.GainHero));
        }
        // All glows start off here; Play turns on the one that matches the rarity.
        NGUITools.SetActive(blueEffect, false);
        NGUITools.SetActive(PurpleEffect, false);
        NGUITools.SetActive(yellowEffect, false);
    }

    public IEnumerator Play()
    {
        // The first icon starts at once and every later one after 0.01 seconds.
        yield return new WaitForSeconds(Index == 0 ? 0f : 0.01f);
        lotterAnimator.enabled = true;

        if (item != null)
        {
            // Rare shows blue, Epic purple, and Legendary, Artifact and Heirloom yellow; other
            // rarities get no glow.
            switch (item.Data.Rarity)
            {
                case Rarity.Rare:
                    NGUITools.SetActive(blueEffect, true);
                    break;
                case Rarity.Epic:
                    NGUITools.SetActive(PurpleEffect, true);
                    break;
                case Rarity.Legendary:
                case Rarity.Artifact:
                case Rarity.Heirloom:
                    NGUITools.SetActive(yellowEffect, true);
                    break;
            }
        }
    }

    public void OnAnimationEnd()
    {
        if (OnEndHandler != null) OnEndHandler(Index,false);
    }

    public void Reset()
    {
        Index = -1;
        this.item = null;
        lotterAnimator.Play("Run", -1, 0);
        this.lotterAnimator.Update(0);  //重置状态机最顶层状态,必须调用,以实现回收重用
        lotterAnimator.enabled = false;
    }

    void OnHeroPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            // Only hero items show a tip on press; releasing the press hides any tip.
            if (this.item.Data.Type != ItemType.Hero)
            {
                return;
            }
            Tip.ShowItemTip(this.item, go, TipPosition.LeftTop,false);
        }
        else
        {
            Tip.Hide();
        }
    }
}
