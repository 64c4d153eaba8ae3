/*
 * Fills the confirmation for a received challenge: the challenger's avatar, their name followed by
 * a translated line, their message, and the countdown in seconds written on the progress bar's
 * label.
 */
using Destiny;
using Destiny.Game;
using UnityEngine;

public class ConfirmContent_BeChallenged : MonoBehaviour
{
    public UILabel Txt;
    public UILabel HisWord;
    public GamerAvatarIcon HeadIcon;
    public ProgressBar Bar;

    public void SetData(SocialGamer socialGamer, string message, int sec)
    {
        HeadIcon.SetSocialGamer(socialGamer);
        Txt.text = string.Format("{0} " + TranslationHelper.Translate("Msg_XYNJZ") + "", socialGamer.GamerName);
        HisWord.text = message;
        Bar.Label.text = sec + "s";
    }
}
