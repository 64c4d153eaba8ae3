/*
 * A confirm dialog for buying gold several times at once. RenewData shows the count, the total
 * cost and the summed gain. Confirm runs ConfirmAction and then hides the dialog; cancel only
 * hides it.
 */
using System;
using Destiny.Framework;
using Destiny.Game;

public class BuyGoldTenContent : EffectAnimator
{
    public UnityEngine.GameObject BtnConfirm;
    public UnityEngine.GameObject BtnCancel;
    public UILabel TimesTxt;
    public UILabel CostTxt;
    public UILabel GainTxt;
    public Action ConfirmAction;
    void Start()
    {
        UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;
        UIEventListener.Get(BtnCancel).onClick = OnCancelClick;
    }

    public void RenewData(int times = 10)
    {
        TimesTxt.text = string.Format("" + TranslationHelper.Translate("Msg_SFLXGM") + "{0}" + TranslationHelper.Translate("Msg_Cnn") + "", times);
        CostTxt.text = MathHelper.ToDigital(FormulaHelper.GetBuyMoneyCost(LocalCache.Gamer.DailyBuyMoneyTimes, times));
        // Gain is summed per purchase because each purchase's gain depends on its index; e.g.
        // times 10 with 3 bought today sums indices 3 through 12.
        int value = 0;
        for (int i = 0; i < times; i++)
        {
            int v = FormulaHelper.GetDailyBuyMoneyValue(LocalCache.Gamer.Level, LocalCache.Gamer.DailyBuyMoneyTimes+i);
            value += v;
        }
        GainTxt.text = MathHelper.ToDigital(value);
    }
    private void OnConfirmClick(UnityEngine.GameObject go)
    {
        if (ConfirmAction != null)
            ConfirmAction();
        // Hidden after the action rather than destroyed, so the same instance is shown again next
        // time.
        NGUITools.SetActive(this.gameObject,false);
    }

    private void OnCancelClick(UnityEngine.GameObject go)
    {
        NGUITools.SetActive(this.gameObject, false);
    }
}
