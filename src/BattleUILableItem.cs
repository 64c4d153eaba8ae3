using Destiny.Game;
using UnityEngine;

/// <summary>
/// 条目
/// </summary>
public class BattleUILableItem : MonoBehaviour
{
    public UILabel lbl;
    /// <summary>
    /// 设置
    /// </summary>
    /// <param name="content"></param>
    public void SetContent(string content)
    {
        // Sets the label text with no other change.
        this.lbl.text = content;
    }
}
