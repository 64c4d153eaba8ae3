/*
 * Shows one drop entry through an ItemIcon. SetData accepts several item-like types, and a flag
 * sprite marks drops boosted by an activity.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class DropItemIcon : MonoBehaviour, IDataFill
{
    public ItemIcon itemIcon;
    public UISprite spFlag;
    public UILabel txtFlag;

    private ItemDrop_UI mDropUI;

    void Start()
    {
    }

    #region IDataFill 成员

    public void SetData(object obj)
    {
        // Only ItemDrop_UI is stored in mDropUI and can show the flag, which appears when
        // actChanceRatio is positive. The other types hide the flag, except ItemRewardWithChance,
        // which leaves it unchanged.
        if (obj is ItemDrop_UI)
        {
            ItemDrop_UI item = (ItemDrop_UI) obj;
            mDropUI = item;
            if (item == null)
            {
                this.SetGOActive(false);
            }
            itemIcon.SetData(item);
            itemIcon.ShowTip = true;

            spFlag.SetGOActive(item.actChanceRatio > 0);
            txtFlag.text = TranslationHelper.Translate("Msg_DLTS");

        }
        else if (obj is ItemReward)
        {
            ItemReward reward = (ItemReward) obj;
            itemIcon.SetData(reward);
            itemIcon.ShowTip = true;

            spFlag.SetGOActive(false);
        }
        else if (obj is MaterialItem)
        {
            MaterialItem materialItem = (MaterialItem) obj;
            itemIcon.SetData(materialItem);
            itemIcon.ShowTip = true;

            spFlag.SetGOActive(false);
        }
        else if (obj is Item)
        {
            Item item = (Item) obj;
            itemIcon.SetData(item);
            itemIcon.ShowTip = true;

            spFlag.SetGOActive(false);
        }
        else if (obj is ItemRewardWithChance)
        {
            ItemRewardWithChance reward = (ItemRewardWithChance) obj;
            itemIcon.SetData(reward.ToItem());
            itemIcon.ShowTip = true;
        }
    }

    #endregion

    #region IDataFill 成员


    public void SetGameValue(GameValue valueData)
    {
        itemIcon.SetGameValue(valueData);
        itemIcon.ShowTip = true;
    }

    #endregion

    /// <summary>
    /// Replaces the number with a word chosen from DropRate: one text below 1000, another below
    /// 5000, and a third otherwise; for example, 3000 picks the middle one. Needs an ItemDrop_UI
    /// set first.
    /// </summary>
    public void SetTxtNumber()
    {
        if (mDropUI == null)
        {
            return;
        }
        string str = TranslationHelper.Translate("Msg_CJnn");
        if (mDropUI.DropRate < 1000)
        {
            str = TranslationHelper.Translate("Msg_ZGn");
        }
        else if (mDropUI.DropRate < 5000)
        {
            str = TranslationHelper.Translate("Msg_XYn");
        }

        itemIcon.SetItemNumber(str);
        itemIcon.NeedNum = true;
    }
}
