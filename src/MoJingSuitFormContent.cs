/*
 * Fills a suit detail panel from a MoJingSuitSource: name, order text, icon, bonus lines and the
 * ways to obtain the suit. Bonus lines come from HeroUIHelper.GetAllSuitList applied to one
 * MoJingSuit built here at its maximum level. setSuit writes each row to the label at the same
 * index. Obtain entries are pooled through UnityHelper.ReShow and _getItem; picking one closes the
 * panel and follows its redirection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;
using Destiny;
using Destiny.Game;


public class MoJingSuitFormContent:EffectAnimator
{
    public UILabel txtTitle;
    public UISprite spSuitIcon;
    public UILabel txtOrder;
    public List<UILabel> listSuitDesc;
    public UITable tableSuitOuter;
    public UITable tableFromOuter;
    public UIScrollView tableScroller;
    public UILabel txtNoneFrom;

    private List<MaterialFromItem> listFromItems = new List<MaterialFromItem>();

    public void RenewData(MoJingSuitSource suitData)
    {
        txtTitle.text = suitData.Name;
        txtOrder.text = suitData.Order + TranslationHelper.Translate("Msg_Jnn")+ TranslationHelper.Translate("MoJing");
        UIHelper.SetIcon(spSuitIcon,suitData.Icon,"mj_shengming");
        int suitID = suitData.MoJingSuitID;
        List<MoJingSuit> list;
        // A nonzero ID gets one entry at Level 4 of MaxLevel 4 with Common rarity; ID 0 gets an
        // empty list.
        if (suitID != 0)
        {
            list = new List<MoJingSuit>(){
            new MoJingSuit()
            {MoJingSuitID = suitID, MaxLevel = 4,Rarity = Rarity.Common,Level = 4}};
        }
        else
        {
            list = new List<MoJingSuit>();
        }

        List<MoJingSuit_UI> suitList = HeroUIHelper.GetAllSuitList(list);
        // Labels with no matching bonus are hidden by setSuit.
        for (int i = 0, max = listSuitDesc.Count; i < max; i++)
        {
            var label = CollectionHelper.Get(listSuitDesc, i);
            var suit = CollectionHelper.Get(suitList, i);
            setSuit(label, suit);
        }
        tableSuitOuter.Reposition();

        UnityHelper.ReShow(listFromItems, suitData.FromList, _getItem);
        tableFromOuter.Reposition();

        // The scroller is turned off and on so its enable handling runs after both tables are
        // repositioned.
        UnityHelper.SetGOActive(tableScroller, false);
        UnityHelper.SetGOActive(tableScroller, true);
        // The none label shows only when the suit has no obtain entries.
        bool isFromList = suitData.FromList.Count > 0;
        UnityHelper.SetGOActive(txtNoneFrom, !isFromList);
    }

    private void OnGotoClick(Redirection red)
    {
        Close(null);
        QuestUIHelper.QuestDirection(red);
    }

    private void setSuit(UILabel label, MoJingSuit_UI suit)
    {
        if (suit == null)
        {
            UnityHelper.SetGOActive(label, false);
            return;
        }
        if (suit.IsAbiltiy)
        {
            // LastOrDefault takes the last ability in list order with the same rarity whose
            // RequireMoJingNumber is at most the suit level. With entries needing 2 and 4 in that
            // order, level 4 picks the entry needing 4 and level 3 picks the entry needing 2.
            var ability =
                suit.Data.RankAbilityList.LastOrDefault(
                    ra => ra.RequireMoJingNumber <= suit.Level && ra.Rarity == suit.Rarity);
            // When no rank has been reached yet, the label is hidden.
            if (ability == null)
            {
                UnityHelper.SetGOActive(label, false);
                return;
            }
            UnityHelper.SetGOActive(label, true);
            // An ability without Data gives an empty line.
            label.text = ability.Data != null
                ? UIHelper.GetAbilityDescription(ability.Data.Description, ability.AbilityLevel)
                : string.Empty;
        }
        else
        {
            // The list holds one value, so the loop runs once and builds the translated type name
            // and a colon, followed by the value.
            var list = new List<AttributeValue>()
            {
                new AttributeValue()
                {
                    Type = suit.Type,
                    Value = suit.Value,
                    PercentageValue = suit.PercentageValue
                }
            };
            int count = list.Count;
            string descript = string.Empty;
            for (int i = 0; i < count; i++)
            {
                var value = CollectionHelper.Get(list, i);
                descript = TranslationHelper.Translate(value.Type.EnumToString()) + ":";
                // A nonzero Value wins; otherwise the percentage is shown, so Value 0 and
                // PercentageValue 5 end in ":5%". With both 0, only the name and colon remain.
                if (value.Value != 0)
                {
                    descript += UIHelper.GetAttributeValue(value);
                }
                else if (value.PercentageValue != 0)
                {
                    descript += value.PercentageValue + "%";
                }
            }
            UnityHelper.SetGOActive(label, true);
            label.text = descript;
        }
    }

    #region Get Item Functions
    private MaterialFromItem _getItem(int index)
    {
        var item = UnityHelper.CreateComponent(listFromItems,
            index, "UI/Components/Package/MaterialFromItem",
            tableFromOuter.transform);
        // Each fetched item gets a zeroed local position and rotation, and OnGotoClick as its
        // go-to handler.
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.OnGotoAction = OnGotoClick;

        return item;
    }

    #endregion
}
