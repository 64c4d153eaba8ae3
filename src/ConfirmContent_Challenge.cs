/*
 * Fills the outgoing challenge prompt by placing the friend's name between two translated phrases
 * and ending it with a full-width period.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;

public class ConfirmContent_Challenge : MonoBehaviour
{
    public UILabel Txt;
    public UIInput MyWord;

    public void SetData(string friendID, string friendName)
    {
        Txt.text = string.Format("" + TranslationHelper.Translate("Msg_NJX") + " {0} " + TranslationHelper.Translate("Msg_FQYCSSDYYZ") + "。", friendName);
    }
}
