/*
 * Shows one attribute as a translated "Name:" label and a value label, fed either a full
 * AttributeValue or only an AttributeType. An AttributeValue shows its computed value, or its
 * percentage when the flat value is zero, in GreenColor. An AttributeType alone shows a zero
 * placeholder in CoffeeColor. Awake records the labels' starting colors so IsActive can switch
 * between them and a gray, unoutlined style.
 */
using Destiny.Game;
using UnityEngine;

public class AttributeLabel : MonoBehaviour, IDataFill
{
    public UILabel TxtName;

    public UILabel TxtValue;

    [HideInInspector]
    public AttributeValue AttValue;

    private Color nameColor;

    private Color valueColor;

    private Color grayColor;

    public bool NeedPlus = true;

    private void Awake()
    {
        TxtName.text = string.Empty;
        TxtValue.text = string.Empty;
        // These captured colors are what IsActive restores, so Awake must run before any SetData
        // overwrites TxtValue.color.
        nameColor = TxtName.color;
        valueColor = TxtValue.color;
        grayColor = UIHelper.CreateColor(this, 100, 100, 100, 255);
    }

    public void SetData(object valueData)
    {
        if (valueData is AttributeValue)
        {
            AttValue = (AttributeValue)valueData;
            if (AttValue == null)
            {
                UnityHelper.SetGOActive(this, false);
                return;
            }
            UnityHelper.SetGOActive(this, true);
            TxtName.text = TranslationHelper.Translate(UnityHelper.EnumToString(AttValue.Type)) + ":";
            string text = string.Empty;
            // The flat value wins over the percentage; when both are zero the text stays empty
            // and, with NeedPlus, shows just "+".
            if (AttValue.Value != 0.0)
            {
                text = UIHelper.GetAttributeValue(AttValue);
            }
            else if (AttValue.PercentageValue != 0.0)
            {
                text = AttValue.PercentageValue + "%";
            }
            TxtValue.text = ((!NeedPlus) ? text : ("+" + text));
            TxtValue.color = GreenColor;
        }
        else if (valueData is AttributeType)
        {
            AttributeType attributeType = (AttributeType)(int)valueData;
            TxtName.text = TranslationHelper.Translate(UnityHelper.EnumToString(attributeType)) + ":";
            string text = "0";
            // Enum names containing "Percent" get a "%" suffix, giving "+0%" instead of "+0".
            if (UnityHelper.EnumToString(attributeType).IndexOf("Percent") != -1)
            {
                text += "%";
            }
            TxtValue.text = "+" + text;
            TxtValue.color = CoffeeColor;
        }
    }

    public bool IsActive
    {
        set
        {
            // Active restores the colors saved in Awake plus an outline; inactive uses flat gray
            // with no outline effect.
            if (value)
            {
                TxtName.color = nameColor;
                TxtValue.color = valueColor;
                TxtName.effectStyle = UILabel.Effect.Outline8;
                TxtValue.effectStyle = UILabel.Effect.Outline8;
            }
            else
            {
                TxtName.color = grayColor;
                TxtValue.color = grayColor;
                TxtName.effectStyle = UILabel.Effect.None;
                TxtValue.effectStyle = UILabel.Effect.None;
            }
        }
    }

    public Color SetColor
    {
        set
        {
            TxtName.color = value;
            TxtValue.color = value;
        }
    }

    private Color GreenColor
    {
        get
        {
            return UIHelper.CreateColor(this, 65, 188, 0, 255);
        }
    }

    private Color CoffeeColor
    {
        get
        {
            return UIHelper.CreateColor(this, 135, 91, 42, 255);
        }
    }
}
