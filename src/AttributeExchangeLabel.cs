/*
 * Fills three labels from an AttributeLabelData: the attribute's translated name, its current
 * value and its maximum value. SetData unpacks the data and hands it to _setAttrValue, which
 * scales percent-type values and formats both numbers through toTxt. IsMax hides the maximum label
 * by making it transparent.
 */
using Destiny;
using Destiny.Game;
using System;
using UnityEngine;

public class AttributeExchangeLabel : MonoBehaviour, IDataFill
{
    public UILabel txtName;

    public UILabel txtBefore;

    public UILabel txtAfter;

    public bool IsMax
    {
        set
        {
            // The label stays active but becomes invisible when the value is at its maximum.
            txtAfter.alpha = ((!value) ? 1f : 0f);
        }
    }

    public void SetData(object obj)
    {
        if (obj is AttributeLabelData)
        {
            AttributeLabelData data = (AttributeLabelData)obj;
            AttributeType type = data.Type;
            int value = data.Value;
            int extraValue = data.ExtraValue;
            int maxValue = data.MaxValue;
            _setAttrValue(type, value, maxValue);
        }
    }

    private void _setAttrValue(AttributeType type, int value, int maxValue)
    {
        txtName.text = TranslationHelper.Translate(UnityHelper.EnumToString(type));
        bool isPercent = false;
        // Values below 1, including 0 and negatives, show as 1; the maximum is not clamped.
        double beforeValue = Math.Max(1, value);
        double afterValue = maxValue;

        if (type.ToString().IndexOf("Percent") != -1)
        {
            // Percent types store hundredths, so 250 becomes 2.50 and is shown as "2.50%".
            beforeValue /= 100.0;
            afterValue /= 100.0;
            isPercent = true;
        }

        string beforeText = toTxt(beforeValue, isPercent);
        string afterText = toTxt(afterValue, isPercent);

        if (txtBefore != null)
        {
            txtBefore.text = beforeText;
        }

        if (txtAfter != null)
        {
            txtAfter.text = afterText;
        }
    }

    private string toTxt(double value, bool showPercent, bool showPlus = false, bool isExtraValue = false)
    {
        // Magnitudes under 0.00001 count as zero, so a tiny rounding residue prints as "0".
        double num = 1E-05;
        bool flag = Math.Abs(value) < num;
        string text = string.Empty;

        if (isExtraValue && flag)
        {
            return text;
        }

        if (showPercent)
        {
            text = (flag ? "0" : value.ToString("0.00")) + "%";
        }
        else
        {
            text = (!flag) ? value.ToString(string.Empty) : "0";
        }
        if (value > 0.0 && (showPlus || isExtraValue))
        {
            text = "+" + text;
        }
        return text;
    }
}
