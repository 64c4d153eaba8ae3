using Destiny.Game;
using UnityEngine;

/// <summary>
/// One attribute of an equipment being refined: its value now and what the next refine adds.
/// </summary>
public class SmithyRefineLabel : MonoBehaviour, IDataFill
{
    public UILabel TxtName;
    public UILabel TxtValue;
    public UILabel TxtNext;

    public void SetData(object obj)
    {
        RefineAttributeValue_UI data = (RefineAttributeValue_UI)obj;
        TxtName.text = data.AttrValue.GetAttributeTypeName();
        TxtValue.text = data.AttrValue.GetAttributeValue();
        TxtNext.text = data.NextRefineValue > 0 ? "+" + UIHelper.GetAttributeValue(data.AttrValue.Type, data.NextRefineValue) : string.Empty;
    }

    public void Reset()
    {
        TxtName.text = string.Empty;
        TxtValue.text = string.Empty;
        TxtNext.text = string.Empty;
    }
}
