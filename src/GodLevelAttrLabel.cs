/*
 * Draws one before/after row for a level-up preview, either for an attribute or for the level
 * itself.
 */
using System;
using UnityEngine;

public class GodLevelAttrLabel : MonoBehaviour
{
    public UILabel txtAttName;
    public UILabel txtBefore;
    public UILabel txtAfter;
    public UILabel txtMax;

    private Color defaultColor;
    private Color greenColor;

    /// <summary>
    /// The prefab's own label colours are read once: txtBefore's colour becomes the normal colour
    /// and txtAfter's becomes the highlight.
    /// </summary>
    private void Awake()
    {
        defaultColor = txtBefore.color;
        greenColor = txtAfter.color;  
    }

    public void SetData(Destiny.Game.AttributeValue before, Destiny.Game.AttributeValue after, bool isMax = false)
    {
        txtAttName.text = TranslationHelper.Translate(before.Type.EnumToString());

        bool isPercent = false;

        // Types whose name contains Percent are stored in hundredths, so a value of 1250 shows as
        // 12.50%.
        if (before.Type.EnumToString().IndexOf("Percent") != -1)
        {
            isPercent = true;
        }
        txtBefore.text = isPercent ? (before.Value/100.0).ToString("0.00") + "%" : before.Value.ToString();
        txtAfter.text = after != null ? (isPercent ? (after.Value / 100.0).ToString("0.00") + "%" : after.Value.ToString()) : "--";
        // A missing next value shows -- and uses the highlight colour, as a changed value does; an
        // unchanged value uses the normal colour.
        txtAfter.color = ((after == null || before.Value != after.Value) ? greenColor : defaultColor);
        // When isMax is set, the next value is hidden and txtMax is shown in its place if that
        // label exists.
        txtAfter.SetGOActive(!isMax);
        if (txtMax != null)
        {
            txtMax.SetGOActive(isMax);
        }
    }

    public void SetLevel(int level, string levelPrefix, bool isMax = false)
    {
        txtAttName.text = levelPrefix;
        txtBefore.text = level.ToString();
        txtAfter.text = (level + 1).ToString();
        txtAfter.SetGOActive(!isMax);
        if (txtMax != null)
        {
            txtMax.SetGOActive(isMax);
        }
    }
}
