using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// The icon of a technology, grayed until learned; a click hands it to OnClickAction.
/// </summary>
public class TechnologyIcon : MonoBehaviour, IDataFill
{
    public UISprite SpIcon;
    public UILabel TxtName;
    public UILabel TxtLevel;

    public Action<TechnologySource> OnClickAction;

    private TechnologySource _data;

    public void SetData(object obj)
    {
        _data = (TechnologySource)obj;
        SpIcon.spriteName = _data.Icon;
        TxtName.text = _data.Name;
        TxtLevel.text = _data.Level.ToString();
        gameObject.SetGray(!TechnologyHelper.HasBaseTechnology(LocalCache.Gamer.TechData, _data.TechnologyID));
    }

    void OnClick()
    {
        if (OnClickAction != null) OnClickAction(_data);
    }
}
