/*
 * Confirmation panel that compares an equipment slot before and after a swap. RenewData stores the
 * hero taken from the old item and the item ID of the new one. The confirm button sends both in a
 * HeroEquipItem request and then closes the panel. Pressing either side shows an item tip, and
 * releasing hides it.
 */
using UnityEngine;

using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

public class EquipChangePanel : EffectAnimator
{
    public HeroDetailEquip beforeEquip;
    public HeroDetailEquip afterEquip;   
    public GameObject btnConfirm;

    private int mHeroID;
    private int mEquipID;

    void Start()
    {
        UIEventListener.Get(btnConfirm).onClick = onConfirmClick;
       
        beforeEquip.OnEquipPressAction = onBeforeEquipClick;
        afterEquip.OnEquipPressAction = onAfterEquipClick;
    }

    public void RenewData(Equip_UI oldEquip, Equip_UI newEquip)
    {
        // These two fields must be set before confirm is clicked, because the request reads them.
        mHeroID = oldEquip.Hero.HeroID;
        mEquipID = newEquip.Equip.ItemID;

        beforeEquip.SetData(oldEquip);
        afterEquip.SetData(newEquip);
    }

    private void onConfirmClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.HeroEquipItem, new object[] { mHeroID, mEquipID });

        Close();
    }

    private void onBeforeEquipClick(Equip_UI equip, GameObject go, bool isPress)
    {
        if (isPress)
        {
            if (equip != null)
            {
                // The tip describes a single copy of the item.
                Tip.ShowItemTip(new Item(equip.Equip.ItemID, 1), go, TipPosition.LeftTop, true);
            }
        }
        else
        {
            Tip.Hide();
        }
    }

    private void onAfterEquipClick(Equip_UI equip, GameObject go, bool isPress)
    {
        if (isPress)
        {
            if (equip != null)
            {
                Tip.ShowItemTip(new Item(equip.Equip.ItemID, 1), go, TipPosition.LeftTop, true);
            }
        }
        else
        {
            Tip.Hide();
        }
    }
}
