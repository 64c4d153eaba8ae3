using System;
using Destiny.Game;
using UnityEngine;

/// <summary>
/// One research duration a line can run for; a click hands the line's order and this option's
/// index to OnClickAction.
/// </summary>
public class TechnologyTimeItem : MonoBehaviour
{
    public UILabel TxtTime;
    /// <summary>
    /// Which duration this option is, from 1.
    /// </summary>
    public int Index = 1;

    public Action<int, int> OnClickAction;

    private int _order;

    public void SetData(TechnologyProductLineType type, int order)
    {
        _order = order;
        TxtTime.text = TimeHelper.GetRemainTimeStr3(FormulaHelper.GetTechnologyProductLineTime(type, Index));
    }

    void OnClick()
    {
        if (OnClickAction != null) OnClickAction(_order, Index);
    }
}
