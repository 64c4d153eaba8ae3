using Destiny.Game;
using UnityEngine;

/// <summary>
/// One attribute of a crystal with its value out of the most it can reach; without data it shows
/// the "none" text.
/// </summary>
public class MoJingAttLabel : MonoBehaviour
{
    public UILabel txtName;
    public UILabel txtValue;
    public UILabel txtNone;

    public void SetData(AttributeLabelData data)
    {
        NGUITools.SetActive(txtNone.gameObject, data == null);
        NGUITools.SetActive(txtName.gameObject, data != null);
        NGUITools.SetActive(txtValue.gameObject, data != null);
        if (data == null) return;
        txtName.text = TranslationHelper.Translate(UnityHelper.EnumToString(data.Type));
        txtValue.text = UIHelper.GetAttributeValue(data.Type, data.Value) + "/" + UIHelper.GetAttributeValue(data.Type, data.MaxValue);
    }
}
