/*
 * Fills an equipment tooltip from an ItemSource. It builds a temporary Equip from the source's ID
 * and position, and derives fighting power, the refine line and the attribute rows from it. Each
 * row compares base attributes with refine bonuses at the current level and at the maximum level.
 * UnityHelper.ReShow draws the rows through _getRolePlusLabel, which reuses or creates labels in
 * list_attribute. SetHeroUseItem reuses the same label pool for a single line built from the
 * item's first effect value.
 */
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;

/// <summary>
/// tip1的控件显示
/// </summary>
public class Tip1 : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel FightingLabel;
    //装备精炼系数
    public UILabel txtRefineLable;
    public UILabel Description;
    public Transform AttributeLabelRoot;
    public Transform ContentOuter;

    /// <summary>
    /// Pool of row labels shared by both setters. ReShow fills it, and _getRolePlusLabel adds to it
    /// by index.
    /// </summary>
    List<EquipChangeAttrLabel> list_attribute = new List<EquipChangeAttrLabel>();

    public void SetItemSourceTip(ItemSource itemSource, bool needNum)
    {
        NameLabel.text = itemSource.Name;
        NameLabel.color = UIHelper.GetColorByRarity(itemSource.Rarity);
        Description.text = itemSource.Brief;

        // This is a freshly built Equip, so RefineLevel below is whatever the constructor gives
        // it.
        Equip temp = new Equip(itemSource.ItemID, itemSource.EquipPosition);
        FightingLabel.text = FightingHelper.GetFighting(temp).ToString();

        //装备精炼lable
        int EquipMaxRefineLevel = FormulaHelper.GetEquipMaxRefineLevel(temp);
        string position = TranslationHelper.Translate(UnityHelper.EnumToString(temp.Data.EquipPosition));
        int positionnum = temp.Data.EquipOrder;
        // The refine suffix is added only when the max refine level is above 0. For example, max
        // 10 at refine level 0 ends with "0/10".
        txtRefineLable.text = string.Format("{0}" + TranslationHelper.Translate("Msg_Jnn") + "{1}", positionnum, position) + (EquipMaxRefineLevel <= 0 ? string.Empty : string.Format(" - " + TranslationHelper.Translate("Msg_JLnn") + " {0}/{1}", temp.RefineLevel, EquipMaxRefineLevel));
        //装备属性

        List<AttributeValue> currEquipAttList = temp.Data.AttributeTable;
        List<AttributeValue> currEquipRefineAttsList = AttributeHelper.ToAttributeList(HeroUIHelper.GetEquipRefineAttList(temp,temp.RefineLevel));
        List<AttributeValue> newEquipRefineAttsList = AttributeHelper.ToAttributeList(HeroUIHelper.GetEquipRefineAttList(temp, EquipMaxRefineLevel));

        // The three lists are the base attributes, the refine bonus at the current level, and the
        // refine bonus at the max level.
        List<AttributeLabelData> dataList = AttributeHelper.GetAttributeLabelList(currEquipAttList, currEquipRefineAttsList, newEquipRefineAttsList);

        //stats
        UnityHelper.ReShow(list_attribute, dataList, _getRolePlusLabel);
        // Rows are laid out first, then the outer content, so the outer table sees the new row
        // heights.
        UnityHelper.RepositionUITable(AttributeLabelRoot.gameObject);
        UnityHelper.RepositionUITable(ContentOuter.gameObject);
    
    }

    public void SetItemTip(Item item, bool needNum)
    {
        // Only the item's source data is passed on, so per-item state such as count does not
        // affect this tip.
        SetItemSourceTip(item.Data, needNum);
    }

    public void SetHeroUseItem(Item item, bool needNum)
    {
        NameLabel.text = item.Data.Name;
        Description.text = item.Data.Brief;
        List<RolePlusLabel_UI> dataList = new List<RolePlusLabel_UI>();
        // Takes the first effect value, with 0 passed as the fallback.
        int num = Destiny.Framework.LinqHelper.GetInt(item.Data.Effect.EffectValues, 0, 0);
        dataList.Add(new RolePlusLabel_UI(null, string.Empty + TranslationHelper.Translate("Msg_YXJY") + " +" + num));
        UnityHelper.ReShow(list_attribute, dataList, _getRolePlusLabel);
        // Only the row table is repositioned here, not ContentOuter.
        UnityHelper.RepositionUITable(AttributeLabelRoot.gameObject);
    }

    EquipChangeAttrLabel _getRolePlusLabel(int index)
    {
        var label = UnityHelper.CreateComponent<EquipChangeAttrLabel>(
            list_attribute, index,
            "UI/Components/Hero/HeroEquipDetailLabel",
            AttributeLabelRoot);
        return label;
    }
}
