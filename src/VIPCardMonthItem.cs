/*
 * One selectable month option for a VIP card. RenewMoney shows the month count and its cost for a
 * card level. A click on spMonth passes this item to OnMonthChooseAction, and IsChoosed shows or
 * hides the selection marker.
 */
using System;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class VIPCardMonthItem : MonoBehaviour
{
    /// <summary>
    /// 月份顶图
    /// 名字
    /// txtMonth第一行+txtMonth第二行
    /// </summary>
    public UISprite spMonth;
    /// <summary>
    /// x月
    /// </summary>
    public UILabel txtMonth;
    /// <summary>
    /// 第二行85元  XXX幻金
    /// </summary>
    public UILabel txtMonthExtra;
    /// <summary>
    ///  是否选中
    /// </summary>
    public Transform transChoosed;
    /// <summary>
    /// 几月卡
    /// </summary>
    public int Month;

    public Action<VIPCardMonthItem> OnMonthChooseAction;

    void Start() 
    {
        UIEventListener.Get(spMonth.gameObject).onClick = onMonthClick;
    }

    //塞卡片自身相关内容
    public void RenewMoney(int cardLevel) 
    {
        // For example, Month 3 passes 3 and the formula cost for that card level and three months
        // into Msg_HJKDJ.
        int money = FormulaHelper.GetRMBCostByMonth(cardLevel, Month);
        UIHelper.SetTransFormat(txtMonth , "Msg_HJKDJ", Month, money);
    }

    void onMonthClick(GameObject go)
    {
        if (OnMonthChooseAction != null)
            OnMonthChooseAction(this);
    }

    public bool IsChoosed 
    {
        set 
        {
            // This setter is write-only, and scaling to zero hides the marker without deactivating
            // its object.
            transChoosed.localScale = value == false ? Vector3.zero : Vector3.one;
        }
    }
}
