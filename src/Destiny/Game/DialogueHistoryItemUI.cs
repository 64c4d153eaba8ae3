/*
 * Shows one past line of dialogue: SetData writes the speaker's name in the given color and the
 * line's text into two labels.
 */
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 历史对白UI
    /// </summary>
    public class DialogueHistoryItemUI : MonoBehaviour
    {
        public UILabel LblName;

        public UILabel LblText;

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(string mobName, string content, Color nameColor)
        {
            LblName.text = mobName;
            LblName.color = nameColor;
            LblText.text = content;
        }
    }
}
