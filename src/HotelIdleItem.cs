/*
 * Labels an empty quest slot with a translated prefix and its one-based position, so index 0 shows
 * 1.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class HotelIdleItem : MonoBehaviour
{
    public UILabel TitleLabel;

    public void SetData(int index)
    {
        TitleLabel.text = (string.Empty + TranslationHelper.Translate("Msg_RWL") + string.Empty + (index + 1));
    }
}
