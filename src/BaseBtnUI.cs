/*
 * Turns OperationListener off while the pointer hovers this button and back on when the pointer
 * leaves or the button is disabled, so hiding a hovered button cannot leave it off.
 */
using UnityEngine;

/// <summary>
/// 所有按钮的基类
/// </summary>
public class BaseBtnUI : MonoBehaviour
{
    /// <summary>
    /// 鼠标移入
    /// </summary>
    /// <param name="isOver"></param>
    private void OnHover(bool isOver)
    {
        if (isOver)
        {
            Destiny.Game.OperationListener.isEnabled = false;
        }
        else
        {
            Destiny.Game.OperationListener.isEnabled = true;
        }
    }

    private void OnDisable()
    {
        Destiny.Game.OperationListener.isEnabled = true;
    }
}
