using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GuildIWantMsgFragItem : MonoBehaviour
{
    private Item wantItem;

    public CostItemIcon ItemIcon;

    private MaterialItem materialItem;

    public Transform transRedpoint;

    public Transform transGived;

    public Transform transMyGive;

    public Action<Item> OnIconClickAction;

    List<TreasuremapDonate> curDonteList = new List<TreasuremapDonate>();

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = OnThisClick;
    }

    public void SetData(Item item)
    {
        this.wantItem = item;
        if (item == null)
        {
            return;
        }
        RenewStatus();
    }

    public void RenewData(List<TreasuremapDonate> listDonate)
    {
        curDonteList = listDonate;
        RenewStatus();
    }

    public void RenewStatus()
    {
        if (wantItem == null)
        {
            return;
        }
        int actuallNum = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, wantItem.ItemID);
        // Built on the first renew only; after that just ActuralNumber is refreshed, while ItemID
        // and Number stay as first set.
        if (materialItem == null)
        {
            materialItem = new MaterialItem()
            {
                ItemID = wantItem.ItemID,
                ActuralNumber = actuallNum,
                Number = wantItem.Number,
            };
        }
        else
        {
            materialItem.ActuralNumber = actuallNum;
        }
        ItemIcon.SetData(materialItem, false);
        // Only the first donation record for this item ID is used; once anyone has donated it, the
        // given marker shows and the count is hidden.
        TreasuremapDonate donate = curDonteList.Find(t => t.ItemID == wantItem.ItemID);
        transGived.localScale = donate == null ? Vector3.zero : Vector3.one;
        ItemIcon.Item.NeedNum = donate == null ? true : false;

        if (!curDonteList.Has(t => t.GamerID.ToString() == LocalCache.Gamer.GamerID)//该道具没被自己捐献过
            && actuallNum >= wantItem.Number//拥有数大于等于需要的
            && donate == null)//该道具没被任何人捐献
        {
            transRedpoint.localScale = Vector3.one;
        }
        else
        {
            transRedpoint.localScale = Vector3.zero;
        }

        if (donate != null && donate.GamerID.ToString() == LocalCache.Gamer.GamerID)//我捐献的道具
        {
            transMyGive.localScale = Vector3.one;
        }
        else
        {
            transMyGive.localScale = Vector3.zero;
        }
    }

    private void OnThisClick(GameObject go)
    {
        if (OnIconClickAction != null)
        {
            OnIconClickAction(wantItem);
        }
    }
}
