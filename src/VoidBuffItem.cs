/*
 * Displays one buff for sale and lets the player buy it. SetData keeps the sale, fills the name,
 * value, description and icon, and shows either the bought marker or the buy button. Clicking buy
 * sends a buy request carrying the sale's Index, which the buff panel set.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Core;
using Destiny.Framework;

/// <summary>
/// VoidBuffItem
/// </summary>
public class VoidBuffItem : MonoBehaviour
{
    public UISprite spIcon;

    public UILabel txtName;

    public UILabel txtValue;

    public UILabel txtDesc;

    public Transform transGetted;

    public CostValueButton btnBuy;

    void Start()
    {
        UIEventListener.Get(btnBuy.gameObject).onClick = onBuyClick;
    }

    /// <summary>
    /// Null until SetData runs, so a buy click before that sends nothing.
    /// </summary>
    private VoidTestBuffSale curBuff;

    public void SetData(VoidTestBuffSale buff)
    {
        curBuff = buff;
        txtName.text = TranslationHelper.Translate(UnityHelper.EnumToString(buff.AttributeType));
        txtValue.text = _getAttributeValue(buff);
        txtDesc.text = string.Format("" + TranslationHelper.Translate("Msg_SYYXD") + "{0}" + TranslationHelper.Translate("Msg_TSn") + "{1}", TranslationHelper.Translate(UnityHelper.EnumToString(buff.AttributeType)), _getAttributeValue(buff));
        // A bought sale shows the marker by scaling it to one and hides the buy button; an
        // unbought sale does the reverse.
        transGetted.localScale = buff.HasBought ? Vector3.one : Vector3.zero;
        UnityHelper.SetGOActive(btnBuy, !buff.HasBought);
        btnBuy.RenewBtn(GameValueType.VoidTestCoin, buff.Price);
        setIconSprite(buff.AttributeType);
    }

    private void onBuyClick(GameObject go)
    {
        if (curBuff != null)
        {
            ClientHelper.SendRequest(this, GameRequestType.VoidTestBuyBuff, curBuff.Index, 0);
        }
    }

    /// <summary>
    /// A flat value wins over a percentage. AttributeValue 30 gives "30" whatever the percentage;
    /// AttributeValue 0 with PercentageValue 15 gives "15%"; both zero give "0".
    /// </summary>
    private string _getAttributeValue(VoidTestBuffSale buff)
    {
        if (buff.AttributeValue != 0)
        {
            return buff.AttributeValue.ToString();
        }
        if (buff.PercentageValue != 0)
        {
            return buff.PercentageValue + "%";
        }
        return "0";
    }

    /// <summary>
    /// Maps attribute types onto a few icon sprites. Types not listed fall back to the same sprite
    /// as the HP group.
    /// </summary>
    private void setIconSprite(AttributeType type)
    {
        switch (type)
        {
            case AttributeType.VoidTest_Revive:
                UIHelper.SetIcon(spIcon, "sl_2", "s1_1");
                break;
            case AttributeType.VoidTest_RestoreHP:
            case AttributeType.HitPoint:
            case AttributeType.MaxHitPoint:
                UIHelper.SetIcon(spIcon, "sl_6", "s1_1");
                break;
            case AttributeType.VoidTest_Defence:
                UIHelper.SetIcon(spIcon, "sl_3", "s1_1");
                break;
            case AttributeType.VoidTest_Attack:
            case AttributeType.VoidTest_Penetration:
            case AttributeType.PhysicalPenetration:
                UIHelper.SetIcon(spIcon, "sl_1", "s1_1");
                break;
            case AttributeType.AttackSpeed:
            case AttributeType.CriticalDamage_Percent:
            case AttributeType.CriticalRating:
                UIHelper.SetIcon(spIcon, "sl_4", "s1_1");
                break;
            default:
                UIHelper.SetIcon(spIcon, "sl_6", "s1_1");
                break;
        }
    }
}
