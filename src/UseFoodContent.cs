using UnityEngine;
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;

/// <summary>
/// 详情 - 使用物品
/// </summary>
public class UseFoodContent : EffectAnimator, IDataFill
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
    /// 检测所需数量
    /// </summary>
    public UILabel TxtDesc2;
    /// <summary>
    /// 使用数量
    /// </summary>
    public UILabel TxtUseNumber;
    /// <summary>
    /// 使用等级
    /// </summary>
    public UILabel TxtUseLevel;
    /// <summary>
    /// 物品图标
    /// </summary>
    public ItemIcon ItemIcon;
    /// <summary>
    /// 使用按钮
    /// </summary>
    public GameObject BtnUse;
    /// <summary>
    /// 取消
    /// </summary>
    public GameObject BtnCancel;
    /// <summary>
    /// 减少数量
    /// </summary>
    public GameObject BtnReduce;
    /// <summary>
    /// 增加数量
    /// </summary>
    public GameObject BtnAdd;
    /// <summary>
    /// 最大值
    /// </summary>
    public GameObject BtnMax;
    /// <summary>
    /// 物品数据
    /// </summary>
    public Item ItemData;
    /// <summary>
    /// 包裹界面控制
    /// </summary>
    PackageWindowController _packageWindowController;
    /// <summary>
    /// 当前使用的数量
    /// </summary>
    int useNumber = 1;

    void Start()
    {
        _packageWindowController = GameObject.FindObjectOfType<PackageWindowController>();
        UIEventListener.Get(BtnUse).onClick = OnUseClick;
        UIEventListener.Get(BtnCancel).onClick = OnCancelClick;
        UIEventListener.Get(BtnReduce).onClick = OnReduceClick;
        UIEventListener.Get(BtnAdd).onClick = OnAddClick;
        UIEventListener.Get(BtnMax).onClick = OnMaxClick;
    }

    #region 接口
    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="obj"></param>
    public void SetData(object obj)
    {
        ItemData = (Item)obj;
        // A null obj is stored but nothing is drawn, so the labels keep the previous item.
        if (ItemData != null)
        {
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
            // Assumes ItemData is set; it reloads from the bag and hides the panel when the count
            // drops to zero.
            if (changeItemList[i].ItemID == ItemData.ItemID)
            {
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
    #endregion
    /// <summary>
    /// 刷新显示
    /// </summary>
    void RefreshDisplay()
    {
        TxtName.text = ItemData.Data.Name;
        TxtName.color = UIHelper.GetColorByRarity(ItemData.Data.Rarity);
        TxtDesc1.text = ItemData.Data.Description;
        TxtDesc2.text = ItemData.Data.Brief;
        TxtUseLevel.text = ItemData.Data.RequireLevel.ToString();
        ItemIcon.SetData(ItemData);
        ItemIcon.NeedNum = true;
        // The use count starts at the full owned amount, not at 1.
        useNumber = ItemData.Number;
        TxtUseNumber.text = useNumber.ToString();
    }
    /// <summary>
    /// 使用物品
    /// </summary>
    /// <param name="go"></param>
    void OnUseClick(GameObject go)
    {
        // Sends the request only; the screen updates when the resulting item-change events arrive.
        _packageWindowController.UseItem(ItemData.ItemID, useNumber);
    }
    /// <summary>
    /// 取消
    /// </summary>
    /// <param name="go"></param>
    void OnCancelClick(GameObject go)
    {
        NGUITools.SetActive(this.gameObject, false);
    }
    /// <summary>
    /// 数量减少
    /// </summary>
    /// <param name="go"></param>
    void OnReduceClick(GameObject go)
    {
        useNumber--;
        // Reducing is limited to 1, so the count never reaches zero, e.g. 1 stays 1.
        useNumber = Mathf.Max(1, useNumber);
        TxtUseNumber.text = useNumber.ToString();
    }
    /// <summary>
    /// 数量增加
    /// </summary>
    /// <param name="go"></param>

    void OnAddClick(GameObject go)
    {
        useNumber++;
        // Adding is limited by the stored count; if that count is 0 the result is 0, below the
        // lower limit that Reduce enforces.
        useNumber = Mathf.Min(ItemData.Number, useNumber);
        TxtUseNumber.text = useNumber.ToString();
    }
    /// <summary>
    /// 数量最大
    /// </summary>
    /// <param name="go"></param>
    void OnMaxClick(GameObject go)
    {
        useNumber = ItemData.Number;
        TxtUseNumber.text = useNumber.ToString();
    }
}
