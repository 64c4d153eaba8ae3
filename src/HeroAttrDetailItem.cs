using Destiny.Game;
using UnityEngine;

/// <summary>
/// One row of a hero's attribute detail: an attribute and its value, or the weapon's enchant.
/// </summary>
public class HeroAttrDetailItem : MonoBehaviour
{
    public UILabel AttName;
    public UILabel AttValue;
    public UISprite SpMain;
    public GameObject btnTip;

    public int Index;

    /// <summary>
    /// The row shows the weapon's enchant rather than an attribute.
    /// </summary>
    public bool IsWeaponAbility { get; private set; }

    public AttributeData GetData { get; private set; }

    public bool IsMainAtt
    {
        get { return SpMain.gameObject.activeSelf; }
        set { NGUITools.SetActive(SpMain.gameObject, value); }
    }

    public void SetAtt(AttributeData data)
    {
        IsWeaponAbility = false;
        GetData = data;
        AttName.text = TranslationHelper.Translate(UnityHelper.EnumToString<AttributeType>(data.Type));
        AttValue.text = UIHelper.GetAttributeValue(data.Type, data.Value + data.ExtraValue);
    }

    /// <summary>
    /// An attribute that grows with the hero's level, shown with the level it is read at.
    /// </summary>
    public void SetAdvancedAtt(AttributeData data, int level)
    {
        SetAtt(data);
        AttValue.text += " (" + level + ")";
    }

    public void SetWeaponAbility(string description)
    {
        IsWeaponAbility = true;
        GetData = null;
        AttName.text = description;
        AttValue.text = string.Empty;
    }

    /// <summary>
    /// Lets a drag on the row move the list it is in.
    /// </summary>
    public void SetDragScrollView(UIScrollView scrollView)
    {
        UIDragScrollView drag = GetComponent<UIDragScrollView>() ?? gameObject.AddComponent<UIDragScrollView>();
        drag.scrollView = scrollView;
    }
}
