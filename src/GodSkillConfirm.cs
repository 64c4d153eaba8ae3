/*
 * Shows two stones side by side for a confirmation. Each ID is looked up in the StoneSource cache.
 * A found stone gets a one-count icon and its name. An ID with no source hides its icon, and its
 * name label shows a translated placeholder in parentheses.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GodSkillConfirm : MonoBehaviour
{
    public GodSkillItem LeftIcon;
    public GodSkillItem RightIcon;
    public UILabel LeftNameLabel;
    public UILabel RightNameLabel;

    public void SetData(int leftStoneID, int rightStoneID)
    {
        var leftSource = SourceCache<StoneSource>.GetSource(leftStoneID);
        var rightSource = SourceCache<StoneSource>.GetSource(rightStoneID);
        // Each icon gets a Stone with Number 1 and is only filled when its source exists.
        if (leftSource != null)
            LeftIcon.SetData(new Stone_UI() { Stone = new Stone() { StoneID = leftStoneID, Number = 1 }, StoneSource = leftSource });

        if (rightSource != null)
            RightIcon.SetData(new Stone_UI() { Stone = new Stone() { StoneID = rightStoneID, Number = 1 }, StoneSource = rightSource });

        // The active state follows the same null check, so a missing stone's icon stays hidden
        // rather than showing stale data.
        NGUITools.SetActive(LeftIcon.gameObject, leftSource != null);
        NGUITools.SetActive(RightIcon.gameObject, rightSource != null);

        LeftNameLabel.text = leftSource != null ? leftSource.Name : "(" + TranslationHelper.Translate("Msg_K") + ")";
        RightNameLabel.text = rightSource != null ? rightSource.Name : "(" + TranslationHelper.Translate("Msg_K") + ")";
    }
}
