/*
 * Selectable month option for a card purchase. RenewMoney asks FormulaHelper for the price of
 * Month at the given card level and formats the label for 1, 3 or 6 months. A click passes the
 * item itself to OnMonthChooseAction. IsChoosed shows or hides the selection marker by scale.
 */
using Destiny.Game;
using UnityEngine;
using System;

public class MonthCardChooseItem : MonoBehaviour
{
    public UISprite spMonth;
    public UILabel txtMonth;
    public UILabel txtMonthExtra;
    public Transform transChoosed;
    public int Month;

    public Action<MonthCardChooseItem> OnMonthChooseAction;

    void Start()
    {
        UIEventListener.Get(spMonth.gameObject).onClick = onMonthClick;
    }

    public void RenewMoney(int cardLevel)
    {
        int payMoney = FormulaHelper.GetRMBCostByMonth(cardLevel, Month);

        // Any other Month value leaves the label unchanged. Only the 6-month case writes the extra
        // label.
        switch (Month)
        {
            case 1:
                txtMonth.text = string.Format("1个月{0}元", payMoney);
                break;
            case 3:
                txtMonth.text = string.Format("3个月{0}元", payMoney);
                break;
            case 6:
                txtMonth.text = string.Format("6个月{0}元", payMoney);
                txtMonthExtra.text = "（购买再送1个月）";
                break;
        }
    }

    private void onMonthClick(GameObject go)
    {
        if (OnMonthChooseAction != null)
        {
            OnMonthChooseAction(this);
        }
    }

    public bool IsChoosed
    {
        set { transChoosed.localScale = !value ? Vector3.zero : Vector3.one; }
    }
}
