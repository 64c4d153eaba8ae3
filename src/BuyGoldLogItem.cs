/*
 * Shows one gold-purchase result row: the RMB cost, the money gained and, when the multiplier
 * Ratio is above 1, a crit label coloured by that multiplier.
 */
using Destiny.Framework;
using Destiny.Game;

public class BuyGoldLogItem : UnityEngine.MonoBehaviour,IDataFill
{
    public UILabel CostTxt;
    public UILabel GainTxt;
    public UILabel CritTxt;

    void Start()
    {

    }

    public void SetData(object obj)
    {
        // A null record leaves the labels unchanged.
        BuyMoneyReward r =(BuyMoneyReward)obj;
        if (r != null)
        {
            CostTxt.text = MathHelper.ToDigital(r.RMBCost);
            GainTxt.text = MathHelper.ToDigital(r.Money);
            //暴击
            if (r.Ratio > 1)
            {
                CritTxt.text = string.Format("" + TranslationHelper.Translate("Msg_BJ") + "x{0}", r.Ratio);
                CritTxt.color = getCritColor(r.Ratio);
            }
            else
            {
                CritTxt.text = string.Empty;
            }
        }
    }

    private UnityEngine.Color getCritColor(int ratio)
    {
        // Only ratios 2, 3, 5 and 10 get their own colour; any other ratio shows white.
        switch (ratio)
        {
            case 2: return UIHelper.CreateColor(this, 152, 199, 43, 255);//绿 
            case 3: return UIHelper.CreateColor(this, 200, 209, 6, 255);//黄 
            case 5: return UIHelper.CreateColor(this, 249, 175, 2, 255);//橙 
            case 10: return UIHelper.CreateColor(this, 249, 26, 21, 255);//红 
            default: return UnityEngine.Color.white;
        }
    }
}
