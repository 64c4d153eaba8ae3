/*
 * Shows the buff shop for the current floor. RenewData writes the floor title and hands each sale
 * of the current test to the preset VoidBuffItem at the same position. The next button sends the
 * go-to-next-floor request, sets VoidTower.IsTryToNext and closes the panel.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;

public class VoidBuffContent : EffectAnimator
{
    public UILabel txtTitle;

    public List<VoidBuffItem> listBuffItem;

    public GameObject BtnGoToNext;

    void Start()
    {
        UIEventListener.Get(BtnGoToNext).onClick = onGoToNextClick;
    }

    public void RenewData(GamerVoidTestData vt)
    {
        txtTitle.text = string.Format("" + TranslationHelper.Translate("Msg_Dn") + "{0}" + TranslationHelper.Translate("Msg_Cn") + " " + TranslationHelper.Translate("Msg_GMZY") + "", vt.Floor);
        List<VoidTestBuffSale> listBuff = vt.CurrentTest.BuffSaleList;
        int size = listBuff.Count;
        for (int i = 0; i < size; i++)
        {
            // Sales past the number of preset slots are skipped, and slots past the sale count
            // keep whatever they showed before.
            if (listBuffItem.Count > i)
            {
                VoidTestBuffSale vtBuff = listBuff.Get(i);
                // The position is stored on the sale so the item can send it back in its buy
                // request.
                vtBuff.Index = i;
                listBuffItem.Get(i).SetData(vtBuff);
            }
        }
    }

    void onGoToNextClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.VoidTestGoToNextFloor);
        VoidTower.IsTryToNext = true;
        Close(null);
    }
}
