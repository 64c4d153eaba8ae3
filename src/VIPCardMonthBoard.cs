using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;

/// <summary>
/// Board of the month options of a VIP card: shows each option's price for the card level, keeps
/// the chosen one and asks the server to buy it (the server starts the payment).
/// </summary>
public class VIPCardMonthBoard : MonoBehaviour
{
    public List<VIPCardMonthItem> listMonthItem;
    public GameObject btnBuy;
    public GameObject btnClose;

    public Action OnBoardClose;

    private int cardLevel;
    private VIPCardMonthItem curChoose;

    void Start()
    {
        UIEventListener.Get(btnBuy).onClick = onBuyClick;
        UIEventListener.Get(btnClose).onClick = onCloseClick;
    }

    public void RenewData(int level)
    {
        cardLevel = level;
        listMonthItem.ForEach(t =>
        {
            t.OnMonthChooseAction = onMonthChoose;
            t.RenewMoney(level);
        });
        if (listMonthItem.Count > 0)
            onMonthChoose(listMonthItem[0]);
    }

    public void Display()
    {
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Hides the board and forgets the chosen option.
    /// </summary>
    public void Reset()
    {
        curChoose = null;
        listMonthItem.ForEach(t => t.IsChoosed = false);
        transform.localScale = Vector3.zero;
    }

    void onMonthChoose(VIPCardMonthItem item)
    {
        curChoose = item;
        listMonthItem.ForEach(t => t.IsChoosed = t == item);
    }

    void onBuyClick(GameObject go)
    {
        if (curChoose == null)
            return;
        ClientHelper.SendRequest(this, GameRequestType.BuyMonthCard, cardLevel, curChoose.Month);
    }

    void onCloseClick(GameObject go)
    {
        if (OnBoardClose != null)
            OnBoardClose();
    }
}
