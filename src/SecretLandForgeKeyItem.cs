/*
 * A selectable key entry in a forge list, bound to an Item_Key through SetData, with an icon, a
 * shortened name and a mask. ChooseNum changes the key's Number in place and updates the count and
 * mask. Clicks go to OnClickAction with the whole item.
 */
using UnityEngine;
using System;
using Destiny;
using Destiny.Game;
using Destiny.Framework;


public class SecretLandForgeKeyItem : MonoBehaviour, IDataFill
{
    public ItemIcon iconKey;
    public UILabel txtName;
    public UISprite spChecked;
    public UISprite spMask;

    public Action<SecretLandForgeKeyItem> OnClickAction;

    Item_Key mItemKey;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = onItemClick;
    }

    public void SetData(object obj)
    {
        Item_Key key = (Item_Key)obj;
        mItemKey = key;

        var item = key == null ? null : key.Item;
        iconKey.SetData(item);
        iconKey.NeedNum = true;
        iconKey.ShowTip = true;

        var name = item != null ? item.Data.Name : "Unknow";
        // Names of five characters or fewer are shown as they are; longer ones go through
        // UIHelper.ToTruncat with 4 and "...".
        txtName.text = name.Length <= 5 ? name : UIHelper.ToTruncat(name, 4, "...");

        // Keys that are not material are covered by the mask.
        UnityHelper.SetGOActive(spMask, !key.IsMaterial);
    }

    void onItemClick(GameObject go)
    {
        if (OnClickAction != null)
        {
            OnClickAction(this);
        }
    }

    public bool IsChoosed { set { } }

    public Item_Key KeyItem { get { return mItemKey; } }
    public int ItemID { get { return mItemKey == null ? 0 : mItemKey.ItemID; } }

    public bool IsMaterial { get { return mItemKey != null && mItemKey.IsMaterial; } }

    /// <summary>
    /// num may be negative; for example Number 1 with ChooseNum(-1) becomes 0, and the mask then
    /// appears even on a material key.
    /// </summary>
    public void ChooseNum(int num)
    {
        mItemKey.Number += num;
        iconKey.SetItemNumber(MathHelper.ToDigital(mItemKey.Number));
        UnityHelper.SetGOActive(spMask, !mItemKey.IsMaterial || mItemKey.Number == 0);
    }
}
