/*
 * Fills the tooltip for one magic crystal item: the icon, plus the name and suit name coloured by
 * the item's rarity. The suit ID comes from a table keyed by the crystal's root ID. When one is
 * found, a single MoJingSuit at level 4 of 4 with the item's rarity is built. HeroUIHelper then
 * turns it into the entries that fill the preset suit rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

//这是新界面魔晶界面中魔晶item的提示框
public class MoJingTipPanel : MonoBehaviour
{
    public UISprite spMoJing;
    //魔晶名称
    public UILabel txtName;
    //套装名称
    public UILabel txtSuitName;
    //自动调整的描述表格
    public UITable TableDescOuter;
    //grid
    public UIGrid GridAtt;
    public List<AttributeLabel> listAtt;
    //自动调整的属性表格
    public UITable TableSuit;
    //四个属性列表
    public List<MoJingSuitAttItem> listSuitAtt;

    //没有属性时显示的表格
    public UIGrid gridNoneAtt;

    public void RenewData(Item item)
    {
        // The sprite name is the crystal type's integer added to a fixed prefix, so the atlas
        // needs one sprite per type.
        spMoJing.spriteName = "icon_mj_" + item.MoJingData.Type.ToInt();
        txtName.text = item.MoJingData.Name;
        txtName.color = Destiny.Game.UIHelper.GetColorByRarity(item.Data.Rarity);

        // The attribute grid is hidden and the no-attribute grid is shown on every call.
        UnityHelper.SetGOActive(GridAtt, false);
        UnityHelper.SetGOActive(gridNoneAtt, true);
        int attCount = listSuitAtt.Count;
        //获取魔晶的套装ID
        int suitId = Destiny.Framework.CollectionHelper.Get( LocalCache.HeroMoJingSuitTable, item.MoJingData.RootID, 0);
        //构造参数
        List<MoJingSuit> suitList;
        // A suit ID of 0 is the default for a root ID with no entry, and it means no suit.
        if (suitId != 0)
        {
            suitList = new List<MoJingSuit>();
            suitList.Add(new MoJingSuit()
            {
                MoJingSuitID = suitId,
                MaxLevel = 4,
                Rarity = item.Data.Rarity,
                Level = 4,
            });
        }
        else
        {
            // With no suit the list stays empty, and the name falls back to the translated text.
            suitList = new List<MoJingSuit>();
        }
        //获取套装名称
        txtSuitName.text = suitId != 0 ?
            CollectionHelper.Get(suitList, 0).Data.Name : string.Empty + TranslationHelper.Translate("Msg_WTZ") + string.Empty;

        txtSuitName.color = Destiny.Game.UIHelper.GetColorByRarity(item.Data.Rarity);
        //获取全部套装UI
        List<MoJingSuit_UI> suituiList = HeroUIHelper.GetAllSuitList(suitList);
        for (int i = 0; i < attCount; i++)
        {
            MoJingSuitAttItem attItem = CollectionHelper.Get(listSuitAtt, i);
            MoJingSuit_UI suitUI = CollectionHelper.Get(suituiList, i);
            
            attItem.SetData(suitUI);
        }
        // The suit table is laid out before the outer description table, so the outer one sees its
        // settled size.
        TableSuit.Reposition();
        TableDescOuter.Reposition();
    }

    /// <summary>
    /// Gets or creates the attribute label at the given index under GridAtt, from the given prefab
    /// path.
    /// </summary>
    AttributeLabel _getLabel(int index)
    {
        var label = UnityHelper.CreateComponent<AttributeLabel>(listAtt, index, "UI/Components/Hero/MoJing/MoJingAttrLabel", GridAtt.transform);
        return label;
    }

}
