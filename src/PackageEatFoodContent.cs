/*
 * Detail panel for a food item. It fills the labels and icon from ItemData, and for effect ID 3 it
 * fills a LoopGrid with the heroes that can eat the food. SetData replaces the item and redraws.
 * RenewData first reloads the count from the cached item list. TryRenewChangeItemList redraws the
 * panel, or hides it, when a changed item has the same ID. RefreshHero reloads a single hero row.
 * Every refresh path reads the shared ItemData.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;


/// <summary>
/// 详情 - 食物
/// </summary>
public class PackageEatFoodContent : EffectAnimator, IDataFill
{
    /// <summary>
    /// 名称
    /// </summary>
    public UILabel TxtName;
    /// <summary>
    /// 描述1
    /// </summary>
    public UILabel TxtDesc1;
    /// <summary>
    /// 描述2
    /// </summary>
    public UILabel TxtDesc2;
    /// <summary>
    /// 效果名称
    /// </summary>
    public UILabel TxtEffectName;
    /// <summary>
    /// 效果数值
    /// </summary>
    public UILabel TxtEffectValue;
    /// <summary>
    /// 使用等级
    /// </summary>
    public UILabel TxtUseLevel;
    /// <summary>
    /// 物品图标
    /// </summary>
    public ItemIcon ItemIcon;
    /// <summary>
    /// 英雄列表
    /// </summary>
    public LoopGrid heroListTable;
    /// <summary>
    /// 左边没有食物时候的提示
    /// </summary>
    public GameObject EmptyObj;
    /// <summary>
    /// 物品数据
    /// </summary>
    public Item ItemData;
    /// <summary>
    /// 包裹界面控制
    /// </summary>
    PackageWindowController _packageWindowController;

    void Start()
    {
        // Looked up once by type in Start; FindObjectOfType returns the first active instance
        // found, or null.
        _packageWindowController = GameObject.FindObjectOfType<PackageWindowController>();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="obj"></param>
    public void SetData(object obj)
    {
        // An argument that is not an Item throws InvalidCastException at this cast.
        ItemData = (Item)obj;
        RefreshDisplay();
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public void RenewData()
    {
        if (ItemData != null)
        {
            // The stored Number is overwritten with the live count before redrawing.
            ItemData.Number = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, ItemData.ItemID);
            RefreshDisplay();
        }
    }
    /// <summary>
    /// 如果 自己 索引的物品 有改变 则重新刷新界面
    /// </summary>
    /// <param name="changeItemList"></param>
    public void TryRenewChangeItemList(List<Item> changeItemList)
    {
        for (int i = 0, max = changeItemList.Count; i < max; ++i)
        {
            // Linear scan that stops at the first ID match.
            if (changeItemList[i].ItemID == ItemData.ItemID)
            {
                // ItemData is replaced by the cached instance. A count of zero hides the whole
                // panel instead of redrawing it.
                ItemData = ItemHelper.GetItem(LocalCache.Gamer.ItemList, ItemData.ItemID);
                if (ItemData.Number == 0)//没有数量 关闭
                {
                    NGUITools.SetActive(gameObject, false);
                }
                else
                {
                    RefreshDisplay();
                }
                break;
            }
        }
    }
    /// <summary>
    /// 刷新某英雄的数据
    /// </summary>
    /// <param name="heroID"></param>
    public void RefreshHero(int heroID)
    {
        var itemList = heroListTable.GetItemList<PackageEatFoodItem>();

        for (int i = 0, max = itemList.Count; i < max; ++i)
        {
            // Only the first row whose hero ID matches is reloaded.
            if (itemList[i].Data.HeroData.HeroID == heroID)
            {
                itemList[i].ReloadHero();
                break;
            }
        }
    }
    /// <summary>
    /// 刷新显示
    /// </summary>
    void RefreshDisplay()
    {
        TxtName.text = ItemData.Data.Name;
        TxtName.color = UIHelper.GetColorByRarity(ItemData.Data.Rarity);
        TxtDesc1.text = ItemData.Data.Description;
        TxtDesc2.text = ItemData.Data.Brief;
        ItemIcon.SetData(ItemData);
        ItemIcon.NeedNum = true;
        TxtUseLevel.text = ItemData.Data.RequireLevel.ToString();
        var effect = ItemData.Data.Effect;
        // Only effect ID 3 is handled; any other ID leaves the effect labels and the hero grid as
        // they were last set.
        switch (effect.EffectID)
        {
            case 3://经验增加
                TxtEffectName.text = "" + TranslationHelper.Translate("Msg_YXJJY") + ":";
                // Only the first effect value is shown, as raw text.
                TxtEffectValue.text = effect.EffectValues[0];
                var heroList = HeroHelper.GetUseFoodHeroList(LocalCache.Gamer.HeroList, ItemData.ItemID);
                var heroUIList = ItemUIHelper.TpHeroFoodList(heroList, this.ItemData);
                this.heroListTable.UpdateListItem(heroUIList);
                // This flag is true when at least one hero row exists, so EmptyObj is scaled to
                // one only when no hero can use the food.
                var heroListIsEmpty = heroUIList.Count > 0;
                EmptyObj.transform.localScale = !heroListIsEmpty ? Vector3.one : Vector3.zero;
                break;
        }
    }
    /// <summary>
    /// 当按下改变使用英雄
    /// </summary>
    /// <param name="hero"></param>
    public void OnHeroPressEvent(Hero hero)
    {
    }
}
