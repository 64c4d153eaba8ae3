/*
 * Popup announcing a newly gained fetter. It shows the fetter's name, the attribute bonus of the
 * highest tier the fetter's star level has reached, and a portrait for each hero involved. Opening
 * reports a PopupContent window opened through WindowManager.OnWindowOpenOrClose, and destroying
 * the popup reports it closed, so listeners receive a matching pair.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GainNewFetterContent : EffectAnimator
{

    public UILabel txtFetterName;
    public UILabel txtAttValue;
    public List<HeroContentItem> ListHeroItems;
    public UIGrid GridOuter;

    public override void OnOpenStart()
    {
        base.OnOpenStart();
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, true);
        }
    }

    void OnDestroy()
    {
        if (WindowManager.OnWindowOpenOrClose != null)
        {
            WindowManager.OnWindowOpenOrClose(WindowType.PopupContent, false);
        }
    }

    public void SetData(HeroEntanglement newFetter)
    {
        txtFetterName.text = newFetter.Data.Name;
        // The attribute type always comes from the first tier's first attribute. Only the value
        // shown depends on the tier that is chosen.
        AttributeValue attvalue = newFetter.Data.EntanglementList.FirstOrDefault().AttributeList.Get(0);
        HeroEntanglementData itemData = newFetter.Data.EntanglementList.FirstOrDefault();
        // FindLast returns the last tier, in list order, whose StarLevel does not exceed the
        // fetter's. For example, tiers at 1, 3 and 5 with star level 4 select the tier at 3. If no
        // tier qualifies, itemData stays the first tier.
        HeroEntanglementData newLevelData = newFetter.Data.EntanglementList.FindLast(ld => ld.StarLevel <= newFetter.StarLevel);
        if (newLevelData != null)
        {
            // This looks the tier up again by star level, which returns the first entry with that
            // StarLevel.
            itemData = newFetter.Data.EntanglementList.Find(t => t.StarLevel == newLevelData.StarLevel);
        }
        if (itemData != null)
        {
            AttributeType type = attvalue.Type;
            double value = itemData.AttributeList.Get(0).Value;
            txtAttValue.text = string.Format("" + TranslationHelper.Translate("Msg_SYYX") + "{0}    +{1}", TranslationHelper.Translate(type.EnumToString()), value);
        }
        else
        {
            txtAttValue.text = string.Empty;
        }

        // There is one prefab slot per hero. Slots past the end of the fetter's hero list are
        // hidden.
        for (int i = ListHeroItems.Count, index = 0; index < i; index++)
        {
            HeroContentItem item = ListHeroItems.Get(index);
            if (newFetter.Data.HeroList.Count > index)
            {
                Hero_UI hero_ui = null;
                Hero hero = HeroHelper.GetHero(LocalCache.Gamer, newFetter.Data.HeroList.Get(index));
                // A hero the player does not own is built from its static HeroSource data instead.
                if (hero == null)
                {
                    HeroSource heroSource = SourceCache<HeroSource>.GetSource(newFetter.Data.HeroList.Get(index));
                    hero_ui = new Hero_UI(heroSource, HeroUIType.Normal);
                }
                else
                {
                    hero_ui = hero.ToUIData() as Hero_UI;
                }
                item.SetData(hero_ui);
                NGUITools.SetActive(item.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(item.gameObject, false);
            }
        }
        // Repositioning after the slots are toggled closes the gaps left by hidden slots.
        GridOuter.Reposition();
    }
}
