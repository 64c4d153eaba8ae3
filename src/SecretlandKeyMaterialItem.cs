/*
 * Shows one secret-land key as a list entry, filled through IDataFill.SetData. A null object hides
 * the entry; otherwise the entry shows the key's icon and the name of its secret land, then fills
 * its SecretlandKeyMaterialPosition slots and a status label. A key with materials shows one
 * material unit per slot, and its status depends on whether the player holds them. A key without
 * materials shows placeholder slots, and its status depends on whether the player has a stack of
 * at least five of any non-treasure secret-land key. IsSelected only toggles the highlight sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class SecretlandKeyMaterialItem : MonoBehaviour, IDataFill
{
    public UISprite spIcon;
    public UILabel txtStatus;
    public UILabel txtName;
    public UISprite spSelected;
    public List<SecretlandKeyMaterialPosition> listPosition;
    public UILabel txtNoneMaterial;
    public ItemSource mItemData;

    #region IDataFill
    public void SetData(object obj)
    {
        mItemData = (ItemSource)obj;
        // Each new entry starts unselected, so a reused entry does not keep an old highlight.
        IsSelected = false;
        if (mItemData == null)
        {
            this.SetGOActive(false);
            return;
        }
        this.SetGOActive(true);

        //key info
        spIcon.SetIcon(mItemData.Icon, "mijing_bk");
        MiJingSource source = SecretLandUIHelper.GetMiJingByKey(mItemData);
        txtName.text = source == null ? string.Empty : source.Name;

        //renew item
        renewMaterial(mItemData);
    }

    private void renewMaterial(ItemSource item)
    {
        if (item.MaterialList.Count > 0)
        {
            List<Item> keyItems = item.MaterialList.ToKeyMaterialItemList();
            for (int i = 0, c = listPosition.Count; i < c; i++)
            {
                SecretlandKeyMaterialPosition iconUI = listPosition.Get(i);
                // Slots are filled by index from the expanded list; a position given null hides
                // itself.
                iconUI.SetData(keyItems.Get(i));
            }
            txtNoneMaterial.SetGOActive(false);

            bool isKeyEnough = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, item.MaterialList.ToItemList());
            txtStatus.SetTransText(isKeyEnough ? "Msg_KHCn" : "Msg_TJBZ");
        }
        else
        {
            for (int i = 0, c = listPosition.Count; i < c; i++)
            {
                SecretlandKeyMaterialPosition iconUI = listPosition.Get(i);
                iconUI.SetUnknow();
            }
            txtNoneMaterial.SetGOActive(true);
            // "!(t.Number < 5)" means a single stack of at least five; smaller stacks are not
            // added together.
            bool isKeyEnough = LocalCache.Gamer.ItemList.Has(t =>
                t.Data.Type == ItemType.MiJingKey
                && !t.Data.IsTreausreKey()
                && t.Data.MiJingID != 0
                && !(t.Number < 5)
                );
            txtStatus.SetTransText(isKeyEnough ? "Msg_KHCn" : "Msg_TJBZ");
        }
    }
    #endregion

    #region UI Control
    public bool IsSelected
    {
        set { spSelected.SetGOActive(value); }
    }
    #endregion
}
