/*
 * Fills a set tooltip from a MoJingSuit_UI and a hero: the set name with the hero's active count,
 * each member gem coloured by whether the hero has it, and the set's bonus rows. The hero's suit
 * level is looked up in its PvE or PvP set list. That level goes into a one-entry MoJingSuit list
 * with MaxLevel 4, which drives both the members and HeroUIHelper.GetAllSuitList. Grids are
 * repositioned after their labels are toggled.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

#endregion

public class TipPanel_Suit : MonoBehaviour
{
    public UILabel txtSuit;
    public UIGrid gridSuitMoJingOuter;
    public List<UILabel> listSuitMoJingLabel;
    public UITable tableSuitOuer;
    public List<UILabel> listSuitLabel;
    public UITable tableContnet;

    public void SetData(MoJingSuit_UI suit, Hero hero, MoJingConfigType _configType = MoJingConfigType.Normal)
    {
        // A null suit or hero returns at once and leaves the labels showing whatever they held
        // before.
        if (suit == null || hero == null) { return; }

        int suitID = suit.MoJingSuitID;
        int activedCount = 0;
        if (hero != null)
        {
            // Any config type other than Normal reads the PvP list here.
            var suitList = _configType != MoJingConfigType.Normal ? hero.MoJingSuitList_PvP : hero.MoJingSuitList_PvE;
            // When several entries share the set id, the one with the highest Level is used.
            var moJingSuit = suitList.OrderByDescending((MoJingSuit t) => { return t.Level; }).FirstOrDefault((MoJingSuit t) => { return t.MoJingSuitID == suitID; });
            activedCount = moJingSuit == null ? 0 : moJingSuit.Level;
        }
        var moJingSuitList = suitID != 0
            ? new List<MoJingSuit> { new MoJingSuit { MoJingSuitID = suitID, MaxLevel = 4, Rarity = suit.Rarity, Level = activedCount } }
            : new List<MoJingSuit> { };
        // The count comes from the hero's suit level, not from how many member labels turned
        // green. The name is shown only when the set data resolves.
        txtSuit.text = suitID != 0 && moJingSuitList.Get(0).Data != null
            ? moJingSuitList.Get(0).Data.Name + string.Format("({0}/{1})", activedCount, 4)
            : string.Empty + TranslationHelper.Translate("Msg_WTZ") + string.Empty;

        // For set id 0 the list is empty, which is why the first element is checked before reading
        // its Data.
        var suitData = moJingSuitList.Get(0) != null ? moJingSuitList.Get(0).Data : null;
        // A missing set falls back to an empty id list for the member loop.
        var suitMoJingList = suitData != null ? suitData.MoJingList : new List<int>();
        var len = listSuitMoJingLabel.Count;
        for (int i = 0; i < len; i++)
        {
            var label = listSuitMoJingLabel.Get(i);
            var moJingID = suitMoJingList.Get(i);
            setMoJing(label, moJingID, hero, _configType);
        }
        gridSuitMoJingOuter.Reposition();

        var suitList_UI = HeroUIHelper.GetAllSuitList(moJingSuitList);
        len = listSuitLabel.Count;
        for (int i = 0; i < len; i++)
        {
            var label = listSuitLabel.Get(i);
            var _suitData = suitList_UI.Get(i);
            setSuit(label, _suitData);
        }

        tableSuitOuer.Reposition();
    }

    /// <summary>
    /// Same as the helper in TipPanel_MoJing, but it returns nothing, because the header count is
    /// taken from the suit level.
    /// </summary>
    private void setMoJing(
        UILabel label,
        int moJingID,
        Hero hero,
        MoJingConfigType configType)
    {
        UnityHelper.SetGOActive(label, moJingID != 0);
        if (moJingID != 0)
        {
            var _mojing = hero == null ? null : HeroHelper.GetMoJing(hero, configType, moJingID);
            if (_mojing != null)
            {
                label.text = "◆" + _mojing.Name;
                label.color = greenColor;
            }
            else
            {
                var _moJingSource = SourceCache<MoJingSource>.GetSource(moJingID);
                label.text = "◆" + _moJingSource.Name;
                label.color = grayColor;
            }
        }
    }

    private void setSuit(UILabel label, MoJingSuit_UI suit)
    {
        UnityHelper.SetGOActive(label, suit != null);
        if (suit == null) { return; }
        if (suit.IsAbiltiy)
        {
            // Picks the last ability in list order whose required member count is met and whose
            // rarity matches; if there is none, the row is hidden.
            var ability = suit.Data.RankAbilityList.LastOrDefault((MoJingSuitAbility ra) => 
            {
                return ra.RequireMoJingNumber <= suit.Level && ra.Rarity == suit.Rarity;
            });
            if (ability == null)
            {
                UnityHelper.SetGOActive(label, false);
                return;
            }
            UnityHelper.SetGOActive(label, true);
            label.text = ability.Data != null
                ? suit.Level + TranslationHelper.Translate("Msg_JT") + ":"
                    + UIHelper.GetAbilityDescription(ability.Data.Description, ability.AbilityLevel)
                : string.Empty;
            label.color = suit.IsActive ? greenColor : grayColor;
        }
        else
        {
            var suitAttList = new List<AttributeValue>() { new AttributeValue() { Type = suit.Type, Value = suit.Value, PercentageValue = suit.PercentageValue } };
            int len = suitAttList.Count;
            var text = string.Empty;
            for (int i = 0; i < len; i++)
            {
                var att = suitAttList.Get(i);
                // This panel joins the attribute name and value with ":", where TipPanel_MoJing
                // uses "+".
                text = TranslationHelper.Translate(UnityHelper.EnumToString(att.Type)) + ":";
                // A flat Value wins over PercentageValue; when both are 0 only the name and ":"
                // remain.
                if (att.Value != 0) { text += UIHelper.GetAttributeValue(att); }
                else if (att.PercentageValue != 0) { text += att.PercentageValue + "%"; }
            }
            label.text = suit.Level + TranslationHelper.Translate("Msg_JT") + ":" + text;
            label.color = suit.IsActive ? greenColor : grayColor;
        }
    }

    private Color greenColor
    {
        get { return UIHelper.CreateColor(this, 162, 255, 0, 255); }
    }

    private Color redColor
    {
        get { return UIHelper.CreateColor(this, 247, 29, 29, 255); }
    }

    /// <summary>
    /// This gray (63,63,63) is darker than the one used in TipPanel_MoJing (99,99,99).
    /// </summary>
    private Color grayColor
    {
        get { return UIHelper.CreateColor(this, 63, 63, 63, 255); }
    }
}
