using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows an object and its children grayed, as for a locked button, and back in their colours.
/// </summary>
public class GrayPower : MonoBehaviour
{
    /// <summary>
    /// Leaves the widgets that show a value (those named with "Value") in their colours.
    /// </summary>
    public bool IgnoreValueSprite = true;

    private bool _isGray;
    private Dictionary<UIWidget, Color> _colorTable = new Dictionary<UIWidget, Color>();

    public bool IsGray
    {
        get { return _isGray; }
        set
        {
            if (_isGray == value) return;
            _isGray = value;
            foreach (UIWidget widget in GetComponentsInChildren<UIWidget>(true))
            {
                if (IgnoreValueSprite && widget.name.Contains("Value")) continue;
                if (_isGray)
                {
                    _colorTable[widget] = widget.color;
                    widget.color = Color.gray;
                }
                else if (_colorTable.ContainsKey(widget))
                {
                    widget.color = _colorTable[widget];
                }
            }
            if (!_isGray) _colorTable.Clear();
        }
    }
}
