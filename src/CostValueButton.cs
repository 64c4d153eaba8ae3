/*
 * Keeps a cost button in step with a price. Each RenewBtn overload sets the cost icon and number,
 * colours the number against what the gamer holds through UnityHelper.CheckValue, and enables or
 * disables the button depending on whether the cost can be paid. The ButtonBase on the same object
 * is looked up once and cached in mBtnBase, which BtnBase, Text and SetButtonEnable share.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class CostValueButton : MonoBehaviour
{
    public UIWidget widgetCost;
	public UISprite spCost;
    public UILabel txtCost;

    public ButtonBase BtnBase
    {
        get
        {
            if (mBtnBase == null)
                mBtnBase = GetComponent<ButtonBase>();
            return mBtnBase;
        }
    }

    public string Text {
        set {
            // When there is no ButtonBase, setting Text does nothing.
            if(BtnBase!=null)
                BtnBase.Label.text = value;
        }
    }

    private ButtonBase mBtnBase;

	//更新上面的数字
    public void RenewBtn(GameValue gValue, int actValue = 0, bool changeColor=true)
    {
        if (gValue == null)
        {
            // A null value falls back to a zero Money cost, which the other overload shows as the
            // Msg_MF text.
            RenewBtn(GameValueType.Money, 0, 0);
            return;
        }
        spCost.spriteName = UIHelper.GetCostTypeSpriteName(gValue.Type);
        txtCost.text = MathHelper.ToDigital(gValue.Value);

        // A zero actValue means the amount is looked up from the gamer, so a caller cannot pass a
        // real zero here.
        if (actValue == 0) {
            actValue = GameValueHelper.GetGameValue(LocalCache.Gamer , gValue.Type);
        }
        
        // CheckValue only colours the number; whether the button can be pressed comes from
        // ValidateCost on the next line.
        UnityHelper.CheckValue(txtCost, gValue.Value, actValue, changeColor);
        UIHelper.SetButtonEnable(gameObject, GamerValidateHelper.ValidateCost(LocalCache.Gamer, gValue),false);
    }

    public void RenewBtn(GameValueType type, int value, int actValue = 0) {
        spCost.spriteName = UIHelper.GetCostTypeSpriteName(type);
        // A value of zero or less shows the Msg_MF translation; positive values use plain
        // ToString, not ToDigital as the GameValue overload does.
        txtCost.text = value > 0 ? value.ToString() : TranslationHelper.Translate("Msg_MF");
        
        if (actValue == 0) {
            actValue = GameValueHelper.GetGameValue(LocalCache.Gamer, type);
        }

        UnityHelper.CheckValue(txtCost , value , actValue);
        UIHelper.SetButtonEnable(gameObject, GamerValidateHelper.ValidateCost(LocalCache.Gamer, type, value),false);
    }

    public void RenewBtn(Item item)
    {
        // A null item leaves the button as it was.
        if (item == null)
            return;

        ItemUIHelper.SetItemAtlas(spCost, item.Data);
        ItemUIHelper.SetItemIcon(spCost , item.Data);
        txtCost.text = item.Number.ToString();

        int value = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, item.ItemID);
        UnityHelper.CheckValue(txtCost, item.Number, value);
        // Needing 2 while holding 5 enables the button; holding 1 disables it.
        UIHelper.SetButtonEnable(gameObject, item.Number<=value , false);
    }

	public void SetButtonEnable(bool isEnable, bool setCollider=false)
	{
        if (mBtnBase == null)
        {
            mBtnBase = GetComponent<ButtonBase>();
        }
        if (mBtnBase != null)
        {
            mBtnBase.SetButtonEnable(isEnable, setCollider, false);
        }
	}

    public void SetCostWidgetScale(bool show)
    {
        // Hides the cost by scaling it to zero while the object stays active.
        if (widgetCost)
            widgetCost.transform.localScale = show ? Vector3.one : Vector3.zero;
    }

	public void Reset()
	{
	    // Shows a zero cost in its plain color, disables the button and makes the cost visible
	    // again.
	    txtCost.text = "0";
        UnityHelper.CheckValue(txtCost, 0, 0);
	    BtnBase.SetButtonEnable(false);
	    SetCostWidgetScale(true);
	}
}
