/*
 * Fills the waiting-for-reply prompt with the friend's name inside an NGUI color tag and the
 * countdown cut to whole seconds, so 4.7 shows as 4s.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;

public class ConfirmContent_Wait : MonoBehaviour
{
    public UILabel Txt;
    public ProgressBar Bar;

    public void SetData(string friendID, string friendName, float sec)
    {
        Txt.text = "" + TranslationHelper.Translate("Msg_DDn") + " [ffc000]" + friendName + "[-] " + TranslationHelper.Translate("Msg_JSTZ") + "";
        Bar.Label.text = (int)sec + "s";
    }
}
