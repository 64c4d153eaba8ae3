/*
 * Fills one row of an equipment comparison: a translated attribute name, a base value, an added
 * value, a maximum and an optional number animation. SetData first clears every label through
 * Reset. It then picks one of two _setAttrValue overloads by the runtime type of its argument:
 * AttributeLabelData goes to the int overload, which formats with toTxt, and AttributeData goes to
 * the double overload, which formats through UIHelper. For attribute types whose enum name
 * contains "Percent", every number is divided by 100 and shown as a percentage.
 */
using System;
using UnityEngine;

using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// 装备变更属性标签
/// </summary>
public class EquipChangeAttrLabel : MonoBehaviour, IDataFill
{
    /// <summary>
    /// This label is written without a null check in both overloads and in Reset, so it must be
    /// assigned.
    /// </summary>
    public UILabel TxtAttName;

    /// <summary>
    /// The value, added and maximum labels are optional: every write to them is null-checked, so a
    /// prefab may leave any of them out.
    /// </summary>
    public UILabel TxtAttValue;

    public UILabel TxtAttAddValue;

    public UILabel TxtAttMaxValue;
    /// <summary>
    /// Used only by the int overload to choose the maximum format: full-width brackets around the
    /// "Msg_ZDZ" text, or the "Msg_ZD" text without brackets.
    /// </summary>
    public bool HasBracket = true;
    public NumberAddEffect NumberEffect;
    public bool ShowPlus = false;

    private Color grayColor;
    private Color addValueColor;

    void Awake()
    {
        grayColor = UIHelper.CreateColor(this, 99, 99, 99);
        addValueColor = UIHelper.CreateColor(this, 162, 255, 0);
    }

    /// <summary>
    /// Puts the value colour back to white so a grey "-" left by a zero value does not carry over
    /// to the next showing.
    /// </summary>
    void OnDisable()
    {
        TxtAttValue.color = Color.white;
    }

    /// <summary>
    /// 设置属性值
    /// </summary>
    private void _setAttrValue(AttributeType type, int value, int extraValue, int maxValue)
    {
        TxtAttName.text = TranslationHelper.Translate(UnityHelper.EnumToString(type));
        // A zero value greys the name and shows "-", then returns before the added label, the
        // maximum label or NumberEffect are touched, so they keep whatever Reset left.
        if (value == 0)
        {
            if (TxtAttValue != null)
            {
                TxtAttValue.color = grayColor;
                TxtAttValue.text = "-";
            }

            TxtAttName.color = grayColor;
            return;
        }

        TxtAttName.color = Color.white;
        if (TxtAttValue != null)
        {
            TxtAttValue.color = Color.white;
        }

        bool isPercent = false;
        // Value is non-zero at this point, so Math.Max only lifts negative values to 1.
        double newValue = Math.Max(1, value);
        double newExtraValue = extraValue;
        double newMaxValue = maxValue;
        // Percent types are stored as hundredths: a raw 1500 becomes 15.0 and is later shown as
        // "15.0%".
        if (UnityHelper.EnumToString(type).IndexOf("Percent") != -1)
        {
            newValue /= 100.0d;
            newExtraValue /= 100.0d;
            newMaxValue /= 100.0d;
            isPercent = true;
        }

        // The animation receives the undivided integer extra value together with the percent flag.
        if (NumberEffect != null) NumberEffect.SetNumber(extraValue, isPercent,true);
        string rawValue = toTxt(newValue, isPercent, false,false);
      
        // Non-positive extra and maximum values give an empty string. Example: a raw extra of 250
        // on a percent type becomes 2.5 and then "+2.5%".
        string rawExtraValue = newExtraValue > 0 ? toTxt(newExtraValue, isPercent, ShowPlus, true) : string.Empty;
        string rawMaxValue = newMaxValue > 0 ? toTxt(newMaxValue, isPercent,ShowPlus, true) : string.Empty;

        if (TxtAttValue != null)
        {
            TxtAttValue.text = rawValue;
        }

        if (TxtAttAddValue != null)
        {
            TxtAttAddValue.text = rawExtraValue;
        }

        if (TxtAttMaxValue != null)
        {
            if (HasBracket)
            {
                TxtAttMaxValue.text = maxValue != 0 ? string.Format("（" + TranslationHelper.Translate("Msg_ZDZ") + "{0}）", rawMaxValue) : string.Empty;
            }
            else
            {
                TxtAttMaxValue.text = maxValue != 0 ? string.Format(string.Empty + TranslationHelper.Translate("Msg_ZD") + "{0}", rawMaxValue) : string.Empty;
            }
        }
    }
    #region IDataFill 成员

    /// <summary>
    /// 设置英雄属性信息
    /// </summary>
    public void SetData(object obj)
    {
        // Because the labels are cleared first, an argument of any other type leaves the row blank
        // instead of showing the previous data.
        Reset();

        AttributeLabelData labelData = obj as AttributeLabelData;
        if (labelData != null)
        {
            AttributeType type = labelData.Type;
            int value = labelData.Value;
            int extraValue = labelData.ExtraValue;
            int maxValue = labelData.MaxValue;

            _setAttrValue(type, value, extraValue, maxValue);

            if (TxtAttAddValue != null)
            {
                // needExtra only takes effect when the added-value label exists, so NumberEffect
                // is disabled only in that case as well.
                if (labelData.needExtra)
                {
                    // An extra of zero together with a non-zero maximum greys the added label and
                    // resets the animation to 0. Any other combination uses the highlight colour.
                    if (labelData.ExtraValue == 0 && labelData.MaxValue != 0)
                    {
                        TxtAttAddValue.color = grayColor;
                        bool isPercent = false;
                        if (UnityHelper.EnumToString(type).IndexOf("Percent") != -1)
                        {
                            isPercent = true;
                        }
                        if (NumberEffect != null) NumberEffect.SetNumber(0, isPercent, true);
                    }
                    else
                    {
                        TxtAttAddValue.color = addValueColor;
                    }
                }
                else
                {
                    TxtAttAddValue.text = string.Empty;
                    if (NumberEffect != null) NumberEffect.enabled = false;
                }
            }
        }

        AttributeData attrData = obj as AttributeData;
        if (attrData != null)
        {
            AttributeType type = attrData.Type;
            double value = attrData.Value;
            double extraValue = attrData.ExtraValue;
            double maxValue = attrData.MaxValue;

            _setAttrValue(type, value, extraValue, maxValue);
        }
    }

    /// <summary>
    /// Unlike the int overload, this one has no zero-value branch, so the added label always shows
    /// "(+x)", even when x is 0.
    /// </summary>
    private void _setAttrValue(AttributeType type, double value, double extraValue, double maxValue)
    {
        TxtAttName.text = TranslationHelper.Translate(UnityHelper.EnumToString(type));
        double newValue = Math.Max(1, value);
        double newExtraValue = extraValue;
        double newMaxValue = maxValue;

        bool isAllInt = false;
        // The three primary stats and every percent type are flagged as whole numbers for the
        // formatter.
        if (type == AttributeType.Agility
            || type == AttributeType.Strength
            || type == AttributeType.Intelligence)
        {
            isAllInt = true;
        }

        bool isPercent = false;
        if (UnityHelper.EnumToString(type).IndexOf("Percent") != -1)
        {
            isAllInt = true;
            isPercent = true;

            newValue /= 100.0d;
            newExtraValue /= 100.0d;
            newMaxValue /= 100.0d;
        }

        // The cast truncates the raw extra before any percent division, so 12.7 becomes 12.
        if (NumberEffect != null) NumberEffect.SetNumber((int)extraValue, isPercent,true);

        string valueText = UIHelper.GetAttributeValueTxt(newValue, isAllInt, isPercent);
        if (TxtAttValue != null)
        {
            TxtAttValue.text = string.Format("{0}", valueText);
        }

        string extraText = UIHelper.GetAttributeValueTxt(newExtraValue, isAllInt, isPercent);
        if (TxtAttAddValue != null)
        {
            TxtAttAddValue.text = string.Format("(+{0})", extraText);
        }

        string maxText = UIHelper.GetAttributeValueTxt(newMaxValue, isAllInt, isPercent);
        if (TxtAttMaxValue != null)
        {
            // Without a separate added label, the maximum label carries both numbers as
            // "max（+extra）".
            if (TxtAttAddValue == null)
            {
                TxtAttMaxValue.text = string.Format("{0}（+{1}）", maxText, extraText);
            }
            else
            {
                TxtAttMaxValue.text = string.Format("{0}", maxText);
            }
        }
    }

    /// <summary>
    /// 重置显示
    /// </summary>
    public void Reset()
    {
        TxtAttName.text = string.Empty;

        if (TxtAttValue != null)
        {
            TxtAttValue.text = string.Empty;
        }
        if (TxtAttAddValue != null)
        {
            TxtAttAddValue.text = string.Empty;
        }
        if (TxtAttMaxValue != null)
        {
            TxtAttMaxValue.text = string.Empty;
        }
    }

    /// <summary>
    /// A value within 0.00001 of zero counts as none. For an extra value that gives an empty
    /// string; otherwise it gives "0" or "0%". Percentages use one decimal place. A positive value
    /// gets a leading "+" when it is an extra value or when showPlus is set.
    /// </summary>
    private string toTxt(double value,bool showPercent,bool showPlus, bool isExtraValue)
    {
        double noneValue = 0.00001;
        bool isNone = Math.Abs(value) < noneValue;
        string stringResult = string.Empty;
        if (isExtraValue)
        {
            if (isNone)
                return stringResult;
        }
        
        if (showPercent)
            stringResult = (isNone ? "0" : value.ToString("0.0")) + "%";
        else
            stringResult = isNone ? "0" : value.ToString(string.Empty);

        if (value > 0)
        {
            if (showPlus || isExtraValue)  
                stringResult = "+" + stringResult;
        }
        return stringResult;
    }

    #endregion
}
