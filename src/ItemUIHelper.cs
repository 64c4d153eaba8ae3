/*
 * Static and extension helpers that turn item data into UI values: item names from the ItemSource
 * cache, wrapper lists pairing heroes with one item, atlas and sprite choice for icons, rarity
 * frame sprite names, and lookup of a MoJing item. Setting an icon takes two steps. SetItemAtlas
 * chooses and loads the atlas from the item type. SetItemIcon then picks a sprite inside whatever
 * atlas the sprite already has, falling back to default names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public static class ItemUIHelper
{
    /// <summary>
    /// 根据物品ID,获取物品名字
    /// </summary>   
    static public string GetItemName(int itemID)
    {
        ItemSource _source = SourceCache<ItemSource>.GetSource(itemID);
        // An ID with no cached source gives an empty string.
        return (_source != null ? _source.Name : string.Empty);
    }

    /// <summary>
    /// Builds one wrapper per hero, in list order, and every wrapper refers to the same item.
    /// </summary>
    static public List<EquipWear_UI> ToEquipWearList(this List<Hero> heroList, Item item)
    {
        List<EquipWear_UI> _result = new List<EquipWear_UI>();
        for (int i = 0; i < heroList.Count; i++)
        {
            var _data = heroList[i];
            _result.Add(new EquipWear_UI() { HeroData = _data, EquipItem = item });
        }
        return _result;
    }

    //! 转化为英雄吃的食物UI数据
    static public List<HeroFood_UI> TpHeroFoodList(this List<Hero> heroList, Item Item)
    {
        List<HeroFood_UI> _result = new List<HeroFood_UI>();
        for (int i = 0; i < heroList.Count; i++)
        {
            var _data = heroList[i];
            _result.Add(new HeroFood_UI() { HeroData = _data, ItemData = Item });
        }
        return _result;
    }

    /// <summary>
    /// Maps the item type to an atlas name. A null source and any type not listed use ItemIcon; for
    /// example, StoneFragment maps to GodSkillIcon and Aura maps to VentureHead.
    /// </summary>
    static public void SetItemAtlas(this UISprite sp, ItemSource source)
    {
        string _atlasName = string.Empty;
        if (source == null)
        {
            _atlasName = "ItemIcon";
        }
        else if (source.Type == ItemType.Food)
        {
            _atlasName = "FoodIcon";
        }
        else if (source.Type == ItemType.HeroFragment || source.Type == ItemType.Hero)
        {
            _atlasName = "HeroIcon";
        }
        else if (source.Type == ItemType.Stone || source.Type == ItemType.StoneFragment)
        {
            _atlasName = "GodSkillIcon";
        }
        else if (source.Type == ItemType.Avatar || source.Type == ItemType.Aura || source.Type == ItemType.Fashion)
        {
            _atlasName = "VentureHead";
        }
        else if (source.Type == ItemType.RuneFragment)
        {
            _atlasName = "RuneIcon";
        }
        else if (source.Type == ItemType.Equip)
        {
            _atlasName = "EquipIcon";
        }
        else if (source.Type == ItemType.ArenaBuff)
        {
            _atlasName = "VoidBuff";
        }
        else if (source.Type == ItemType.Meal)
        {
            _atlasName = "MealIcon";
        }
        else if (source.Type == ItemType.Ore)
        {
            _atlasName = "ForgeMaterialIcon";
        }
        else
        {
            _atlasName = "ItemIcon";
        }
        // The atlas is loaded from "Icons/<name>" only when the sprite has none or a differently
        // named one, so repeated calls for the same type do not reload it.
        if (sp.atlas == null || sp.atlas.name != _atlasName)
        {
            var _uiAtlas = ((GameObject)AssetBundleLoader.getInstance().GetLoadGameObject("Icons/" + _atlasName, typeof(GameObject))).GetComponent<UIAtlas>();
            sp.atlas = _uiAtlas;
        }
    }


    /// <summary>
    /// The type only selects the sprite name; the atlas is always ItemIcon. If the cost type's
    /// sprite is missing from that atlas, "icon_money" is shown instead.
    /// </summary>
    static public void SetGameValueIcon(this UISprite sp, GameValueType type)
    {
        string _atlasName = "ItemIcon";
        if (sp.atlas == null || sp.atlas.name != _atlasName)
        {
            var _uiAtlas = ((GameObject)AssetBundleLoader.getInstance().GetLoadGameObject("Icons/" + _atlasName, typeof(GameObject))).GetComponent<UIAtlas>();
            sp.atlas = _uiAtlas;
        }
        var _iconName = UIHelper.GetCostTypeSpriteName(type);
        bool _isHaveIcon = sp.atlas.GetSprite(_iconName) != null;
        if (_isHaveIcon)
        {
            sp.spriteName = _iconName;
        }
        else
        {
            sp.spriteName = "icon_money";
        }
    }

    /// <summary>
    /// Does nothing without an atlas, so SetItemAtlas must run first; a name missing from the atlas
    /// falls back to GetDefaultItemIcon.
    /// </summary>
    static public void SetItemIcon(this UISprite sp, string icon)
    {
        if (sp.atlas == null)
        {
            return;
        }
        bool _isHaveIcon = sp.atlas.GetSprite(icon) != null;
        if (_isHaveIcon)
        {
            sp.spriteName = icon;
        }
        else
        {
            sp.spriteName = ItemUIHelper.GetDefaultItemIcon();
        }
    }
    /// <summary>
    /// Each branch works out a candidate sprite name and passes it to UIHelper.SetIcon together
    /// with a default name for that kind of item.
    /// </summary>
    static public void SetItemIcon(this UISprite sp, ItemSource source)
    {
        if (source.Type == ItemType.HeroFragment)
        {
            // A hero fragment is resolved from the fragment's item ID to a hero ID and then to
            // that hero source's MobData icon; a missing source or MobData gives an empty name.
            int heroID = ItemHelper.GetHeroIDByFragmentID(source.ItemID);
            var heroSource = SourceCache<HeroSource>.GetSource(heroID);
            string icon = heroSource != null && heroSource.MobData != null ? heroSource.MobData.Icon : string.Empty;
            UIHelper.SetIcon(sp, icon, HeroUIHelper.GetDefaultHeroIcon());
        }
        else if (source.Type == ItemType.Hero)
        {
            int heroSourceID = source.HeroID;
            var heroSource = SourceCache<HeroSource>.GetSource(heroSourceID);
            string icon = heroSource != null && heroSource.MobData != null ? heroSource.MobData.Icon : string.Empty;
            UIHelper.SetIcon(sp, icon, HeroUIHelper.GetDefaultHeroIcon());
        }
        else if (source.Type == ItemType.StoneFragment || source.Type == ItemType.Stone)
        {
            int stoneIconID = source.StoneID;
            StoneSource stoneSource = SourceCache<StoneSource>.GetSource(stoneIconID);
            string stoneIcon = stoneSource != null ? stoneSource.Icon : string.Empty;
            UIHelper.SetIcon(sp, stoneIcon, PetUIHelper.GetDefaultStoneIcon());
        }
        else if (source.Type == ItemType.Avatar || source.Type == ItemType.Fashion)
        {
            // AvatarID takes priority over FashionID. Example: AvatarID 25 gives "tx_25". When
            // both are 0 or less, the sprite is left unchanged.
            if (source.AvatarID > 0)
            {
                UIHelper.SetIcon(sp, "tx_" + source.AvatarID, "tx_10");
            }
            else if (source.FashionID > 0)
            {
                UIHelper.SetIcon(sp, source.Icon, "txt_10");
            }
        }
        else if (source.Type == ItemType.Aura)
        {
            // Auras reuse AvatarID, so AvatarID 3 gives "txk_3".
            int auraID = source.AvatarID;
            UIHelper.SetIcon(sp, "txk_" + auraID, "txk_1");
        }
        else
        {
            UIHelper.SetIcon(sp, source.Icon, GetDefaultItemIcon());
        }
    }

    //! 获取默认的物品图标
    static public string GetDefaultItemIcon()
    {
        return "It_wen";
    }

    static public string GetItemRarityBorder(Rarity rarity)
    {
        // The rarity key from UIHelper is appended to a fixed prefix, and the bottom variant below
        // builds its name the same way.
        string _keyStr = UIHelper.GetRarityKey(rarity);
        return "ItemFrame_" + _keyStr;
    }

    static public string GetItemRarityBottom(Rarity rarity)
    {
        string _keyStr = UIHelper.GetRarityKey(rarity);
        return "ItemBottom_" + _keyStr;
    }

    static public ItemSource GetItemByMojing(int mojingID)
    {
        // Scans every cached ItemSource for the MoJing type, then returns the first one with a
        // matching MoJingID, or null if none matches.
        var _list = SourceCache<ItemSource>.GetSourceList().Where((t) => { return t.Type == ItemType.MoJing; }).ToList();
        return _list.Find((t) => { return t.MoJingID == mojingID; });
    }
}
