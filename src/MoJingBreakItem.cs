using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// A crystal that can be broken down to relearn another's prefixes; an empty cell when it has none.
/// </summary>
public class MoJingBreakItem : MonoBehaviour, IDataFill
{
    public MoJingIcon Icon;
    public GameObject SelectObj;

    public MoJing_UI myMojing;

    private Action _animCallback;

    public string MoJingUniqueID { get { return myMojing == null ? string.Empty : myMojing.UniqueID.ToString(); } }

    public bool IsSelected
    {
        get { return SelectObj.activeSelf; }
        set { NGUITools.SetActive(SelectObj, value); }
    }

    public void SetData(object obj)
    {
        myMojing = obj as MoJing_UI;
        IsSelected = false;
        NGUITools.SetActive(Icon.gameObject, myMojing != null);
        if (myMojing != null) Icon.RenewIcon(myMojing.Data, myMojing.IsMaterial, myMojing.NeedEnergy, myMojing.HasEquip);
    }

    /// <summary>
    /// What runs when the breaking animation ends.
    /// </summary>
    public void SetAnimCallback(Action callback)
    {
        _animCallback = callback;
    }

    // Called by the breaking animation's last frame.
    void OnAnimEnd()
    {
        if (_animCallback != null) _animCallback();
    }
}
