/*
 * Renders one attribute row. SetAtt translates the attribute type's name and formats its value,
 * and the IsMainAtt and Index setters restyle the row for highlighting and striping. SetData,
 * required by IDataFill, has an empty body, so the row is filled only through SetAtt.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Mijing;

/// <summary>
/// 物灵展示页面item
/// </summary>
public class GodAttrDetailItem : MonoBehaviour, IDataFill {
    public UISprite AttBgSprite;
    public UILabel AttName;
    public UILabel AttValue;


    public void SetAtt(AttributeValue attValue)
    {
        _setAttrValue(attValue.Type, attValue.Value);
    }

    private void _setAttrValue(AttributeType type, double value)
    {
        AttName.text = TranslationHelper.Translate(type.EnumToString());
        bool isMainAttr = false;
        if (type == AttributeType.Agility || type == AttributeType.Strength || type == AttributeType.Intelligence)
            isMainAttr = true;

        bool isPercent = false;
        // Percent types are recognised by "Percent" in the enum name and divided by 100 before
        // formatting, so a stored 1500 becomes 15.
        if (type.EnumToString().IndexOf("Percent") != -1) {
            isPercent = true;
            value /= 100;
        }

        string valueStr = UIHelper.GetAttributeValueTxt(value,isMainAttr, isPercent);

        

        if (AttValue != null) {
           AttValue.text = string.Format("{0}", valueStr);
        }
    }

    public void SetData(object obj)
    {
    }

    #region GodSelect 提示点击多效果

    public bool IsMainAtt
    {
       set
        {
           // true gives white text with an eight-way outline. false gives plain tan text,
           // 182,144,103 for the name and 229,205,182 for the value.
           AttName.color = (!value) ? UIHelper.CreateColor(this, 182, 144, 103, 255) : Color.white;
            AttName.effectStyle = value ? UILabel.Effect.Outline8 : UILabel.Effect.None;
            AttValue.color = (!value) ? UIHelper.CreateColor(this, 229, 205, 182, 255) : Color.white;
            AttValue.effectStyle = value ? UILabel.Effect.Outline8 : UILabel.Effect.None;
        }
    }

    public int Index
    {
        set
        {
            // Even indices show the background and odd ones hide it, so rows 0, 1 and 2 get alpha
            // 1, 0 and 1.
            AttBgSprite.alpha = value % 2 == 0 ? 1 : 0;
        }
    }
    #endregion
}
