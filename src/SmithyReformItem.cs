using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// A rare equipment the smithy can remould; the button hands it to OnReformAction.
/// </summary>
public class SmithyReformItem : MonoBehaviour, IDataFill
{
    public UISprite SpIcon;
    public UILabel TxtName;
    public GameObject BtnReform;

    public Action<ItemSource> OnReformAction;

    private ItemSource _data;

    void Start()
    {
        UIEventListener.Get(BtnReform).onClick = go => { if (OnReformAction != null) OnReformAction(_data); };
    }

    public void SetData(object obj)
    {
        _data = (ItemSource)obj;
        SpIcon.spriteName = _data.Icon;
        TxtName.text = _data.Name;
    }
}
