/*
 * Fills a gem tooltip with the gem's name in its rarity colour, its rank line, a PvP marker, its
 * attribute rows, its set members, the set's bonus rows and a required-level line. SetDataItem
 * shows a gem from an item with no hero, and SetData shows a gem in the context of a hero and
 * config type. Both look up the gem's set through LocalCache.HeroMoJingSuitTable and wrap it in a
 * one-entry MoJingSuit list with MaxLevel 4. They send the set's member ids through setMoJing and
 * the entries from HeroUIHelper.GetAllSuitList through setSuit. Each grid or table is repositioned
 * after its labels are switched on or off, so the layout matches the visible rows.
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

public class TipPanel_MoJing : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtType;
    public UIGrid gridAttOuter;

    /// <summary>
    /// One row per attribute slot, sized in the inspector; SetData hides any row with no matching
    /// attribute.
    /// </summary>
    public List<EquipChangeAttrLabel> listAttLabel;

    public UILabel txtSuit;
    public UIGrid gridSuitMoJingOuter;
    /// <summary>
    /// One label per set member slot; setMoJing hides a slot whose id is 0.
    /// </summary>
    public List<UILabel> listSuitMoJingLabel;
    public UITable tableSuitOuer;
    public List<UILabel> listSuitLabel;
    public UITable tableContnet;
    public UILabel txtPVP;
    public UILabel txtRequireLevel;
    public UIGrid gridNoneAtt;

    /// <summary>
    /// Item view with no hero: the attribute grid is hidden and gridNoneAtt is shown in its place,
    /// and members are coloured only by whether a hero owns them, which here is never.
    /// </summary>
    public void SetDataItem(Item item)
    {
        UnityHelper.SetGOActive(gridAttOuter, false);
        UnityHelper.SetGOActive(gridNoneAtt, true);

        txtName.text = item.MoJingData.Name;
        txtName.color = UIHelper.GetColorByRarity(item.MoJingData.Rarity);
        txtType.text = item.MoJingData.Rank + TranslationHelper.Translate("Msg_Jnn") + TranslationHelper.Translate("MoJing");
        txtPVP.alpha = item.MoJingData.IsPvP ? 1 : 0;

        var configType = item.MoJingData.IsPvP ? MoJingConfigType.PvP : MoJingConfigType.Normal;
        // Maps the gem's RootID to its set id; 0 means the gem belongs to no set.
        int bunddedSuitID = LocalCache.HeroMoJingSuitTable.Get(item.MoJingData.RootID);
        // Nothing in this method raises the count, so the wrapped suit always has Level 0 and
        // setSuit shows bonuses against level 0.
        int activedCount = 0;
        var moJingSuitList = bunddedSuitID != 0
            ? new List<MoJingSuit> { new MoJingSuit() { MoJingSuitID = bunddedSuitID, MaxLevel = 4, Rarity = item.MoJingData.Rarity, Level = activedCount } }
            : new List<MoJingSuit>() { };
        // When the gem belongs to no set, the list is empty, so there is no suit and every member
        // label gets id 0 and is hidden.
        var suit = moJingSuitList.Count > 0 ? moJingSuitList.Get(0).Data : null;
        var suitMoJingList = suit != null ? suit.MoJingList : null;
        var len = listSuitMoJingLabel.Count;
        int matchCount = 0;
        for (int i = 0; i < len; i++)
        {
            var label = listSuitMoJingLabel.Get(i);
            var moJingID = suit != null ? suitMoJingList.Get(i) : 0;
            // With a null hero, setMoJing never returns true, so matchCount stays 0, the header
            // reads like "Name(0/4)" and every member is gray.
            var isActive = setMoJing(label, moJingID, null, configType);
            if (isActive) { matchCount++; }
        }
        gridSuitMoJingOuter.Reposition();

        // The denominator 4 matches the MaxLevel set on the wrapped suit above.
        txtSuit.text = bunddedSuitID != 0
            ? moJingSuitList.Get(0).Data.Name + string.Format("({0}/{1})", matchCount, 4)
            : string.Empty + TranslationHelper.Translate("Msg_WTZ") + string.Empty;

        // Each entry is matched by index to a bonus label; setSuit hides a label whose entry is
        // null.
        var suitList = HeroUIHelper.GetAllSuitList(moJingSuitList);
        len = listSuitLabel.Count;
        for (int i = 0; i < len; i++)
        {
            var label = listSuitLabel.Get(i);
            var _suitData = suitList.Get(i);
            setSuit(label, _suitData);
        }

        UIHelper.SetTransFormat(txtRequireLevel, "Msg_XZDJ", item.MoJingData.RequireLevel);
        // The requirement line is shown only when RequireLevel is above 1, because there is no
        // hero to compare against.
        UnityHelper.SetGOActive(txtRequireLevel, item.MoJingData.RequireLevel > 1);

        // Runs last so the outer table lays out the set header, members and bonus rows after all
        // have been toggled.
        tableSuitOuer.Reposition();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="mojing"></param>
    public void SetData(MoJing mojing, Hero hero, MoJingConfigType configType)
    {
        txtName.text = mojing.Name;
        txtName.color = UIHelper.GetColorByRarity(mojing.Data.Rarity);
        txtType.text = mojing.Data.Rank + TranslationHelper.Translate("Msg_Jnn") + TranslationHelper.Translate("MoJing");
        txtPVP.alpha = mojing.Data.IsPvP ? 1 : 0;

        var attList = HeroUIHelper.GetMoJingAttLabelList(mojing);
        int len = listAttLabel.Count;
        for (int i = 0; i < len; i++)
        {
            var label = listAttLabel.Get(i);
            var _attData = attList.Get(i);
            // Rows past the end of attList get null here and are hidden.
            UnityHelper.SetGOActive(label, _attData != null);
            if (_attData != null)
            {
                label.SetData(_attData);
                var isPercent = false;
                // Example: a type whose enum name contains "Percent" with Value 1200 and
                // ExtraValue 300 gives 1500, divided to 15 and shown as a percent.
                double value = _attData.Value + _attData.ExtraValue;
                if (UnityHelper.EnumToString(_attData.Type).IndexOf("Percent") != -1) { isPercent = true; value /= 100d; }
                label.TxtAttValue.text = UIHelper.GetAttributeValueTxt(value, true, isPercent);
                label.TxtAttAddValue.text = string.Empty;
                // Green marks a row that includes an extra value; otherwise the value is white.
                label.TxtAttValue.color = _attData.ExtraValue > 0 ? greenColor : Color.white;
            }
        }
        gridAttOuter.Reposition();

        int suitID = LocalCache.HeroMoJingSuitTable.Get(mojing.Data.RootID);
        int activedCount = 0;
        if (hero != null)
        {
            // Any config type other than PvP reads the hero's PvE set list.
            var suitList = mojing.GetConfigType(hero) != MoJingConfigType.PvP ? hero.MoJingSuitList_PvE : hero.MoJingSuitList_PvP;
            // Sorting by Level first means that, if the hero's list holds several entries for this
            // set (say levels 2 and 3), the level 3 one is used.
            var moJingSuit = suitList.OrderByDescending((MoJingSuit t) => { return t.Level; }).FirstOrDefault((MoJingSuit t) => { return t.MoJingSuitID == suitID; });
            activedCount = moJingSuit == null ? 0 : moJingSuit.Level;
        }
        var moJingSuitList = suitID != 0
            ? new List<MoJingSuit> { new MoJingSuit { MoJingSuitID = suitID, MaxLevel = 4, Rarity = mojing.Data.Rarity, Level = activedCount } }
            : new List<MoJingSuit> { };
        // A gem with no set has no suit, so every member label gets id 0 and is hidden, as in
        // SetDataItem.
        var suit = moJingSuitList.Count > 0 ? moJingSuitList.Get(0).Data : null;
        var suitMoJingList = suit != null ? suit.MoJingList : null;
        len = listSuitMoJingLabel.Count;
        int matchCount = 0;
        for (int i = 0; i < len; i++)
        {
            var label = listSuitMoJingLabel.Get(i);
            var moJingID = suit != null ? suitMoJingList.Get(i) : 0;
            // Here a hero is passed, so members the hero has in this config count toward
            // matchCount and turn green.
            var isActive = setMoJing(label, moJingID, hero, configType);
            if (isActive) { matchCount++; }
        }
        gridSuitMoJingOuter.Reposition();

        txtSuit.text = suitID != 0
            ? moJingSuitList.Get(0).Data.Name + string.Format("({0}/{1})", matchCount, 4)
            : string.Empty + TranslationHelper.Translate("Msg_WTZ") + string.Empty;

        var suitList_UI = HeroUIHelper.GetAllSuitList(moJingSuitList);
        len = listSuitLabel.Count;
        for (int i = 0; i < len; i++)
        {
            var label = listSuitLabel.Get(i);
            var _suitData = suitList_UI.Get(i);
            setSuit(label, _suitData);
        }

        UIHelper.SetTransFormat(txtRequireLevel, "Msg_XZDJ", mojing.Data.RequireLevel);
        // Example: hero level 30 and RequireLevel 40 gives canEquip false, so the line is shown;
        // with no hero it is always shown.
        var canEquip = hero != null && !(hero.Level < mojing.Data.RequireLevel);
        UnityHelper.SetGOActive(txtRequireLevel, !canEquip);

        tableSuitOuer.Reposition();
    }

    /// <summary>
    /// Returns true only when the id is non-zero and the hero has that gem for the config type
    /// (green); otherwise the name comes from the static source table and is gray.
    /// </summary>
    private bool setMoJing(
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
                return true;
            }
            else
            {
                var _moJingSource = SourceCache<MoJingSource>.GetSource(moJingID);
                label.text = "◆" + _moJingSource.Name;
                label.color = grayColor;
            }
        }

        return false;
    }

    /// <summary>
    /// Fills one bonus row: either an ability unlocked at the suit's level or a single attribute
    /// bonus, green when suit.IsActive and gray otherwise.
    /// </summary>
    private void setSuit(UILabel label, MoJingSuit_UI suit)
    {
        UnityHelper.SetGOActive(label, suit != null);
        if (suit == null) { return; }
        if (suit.IsAbiltiy)
        {
            // Takes the last entry in list order whose requirement is met for this rarity.
            // Example: entries needing 2 and 4 with Level 3 give the 2 entry; with Level 1 none
            // match and the row is hidden.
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
            // A one-element list, so the loop runs once; text is reassigned rather than appended
            // on each pass.
            var suitAttList = new List<AttributeValue>() { new AttributeValue() { Type = suit.Type, Value = suit.Value, PercentageValue = suit.PercentageValue } };
            int len = suitAttList.Count;
            var text = string.Empty;
            for (int i = 0; i < len; i++)
            {
                var att = suitAttList.Get(i);
                text = TranslationHelper.Translate(UnityHelper.EnumToString(att.Type)) + "+";
                // A flat Value wins over PercentageValue; when both are 0 the text ends with a
                // bare "+".
                if (att.Value != 0) { text += UIHelper.GetAttributeValue(att); }
                else if (att.PercentageValue != 0) { text += att.PercentageValue + "%"; }
            }
            label.text = suit.Level + TranslationHelper.Translate("Msg_JT") + ":" + text;
            label.color = suit.IsActive ? greenColor : grayColor;
        }
    }

    /// <summary>
    /// Each read builds a new Color from 0–255 RGBA components through UIHelper.CreateColor.
    /// </summary>
    private Color greenColor
    {
        get { return UIHelper.CreateColor(this, 162, 255, 0, 255); }
    }

    private Color redColor
    {
        get { return UIHelper.CreateColor(this, 247, 29, 29, 255); }
    }

    private Color grayColor
    {
        get { return UIHelper.CreateColor(this, 99, 99, 99, 255); }
    }
}
