/*
 * Shows one gained reward either as an icon with an "x" count, as a translated text line, or as a
 * plain description.
 */
using UnityEngine;
using Destiny.Game;
using System;

public class GainReward : MonoBehaviour
{
	public ItemIcon itemIcon;
	public UILabel TxtNum;
	public UILabel DesLabel;
    public Transform transOuter;
	public void SetData(GameValue gameValue)
	{
		// Challenge times and ability points have no icon: the icon is hidden, the value goes into
		// a translated "+{0}" format such as +3, and the table is laid out again without it.
		if (gameValue.Type == GameValueType.ChallengeTimes || gameValue.Type == GameValueType.AbilityPoint)
		{
			NGUITools.SetActive(itemIcon.gameObject, false);
			TxtNum.text = string.Format(GetTxt(gameValue.Type), gameValue.Value);
            UnityHelper.RepositionUITable(transOuter.gameObject);
			return;
		}
		TxtNum.text = "x" + gameValue.Value;
        itemIcon.SetGameValue(gameValue);
	}

	public void SetData(Item item)
    {
		TxtNum.text = "x" + item.Number;
		itemIcon.SetData(item);
	}

	public void OnAnimationEnd()
	{
	    Notify.Close(this.gameObject);
	}

	public void SetDescription(string txt)
	{
		DesLabel.text = txt;
		// Hides the number and the icon so only the description remains, then lays the table out
		// again.
		NGUITools.SetActive(TxtNum.gameObject, false);
		NGUITools.SetActive(itemIcon.gameObject, false);
        UnityHelper.RepositionUITable(transOuter.gameObject);
	}

    private string GetTxt(GameValueType type)
    {
        switch (type)
        {
            case GameValueType.AbilityPoint:
                return string.Empty + TranslationHelper.Translate("Msg_JNDS") + "+{0}";
            case GameValueType.ChallengeTimes:
				return string.Empty + TranslationHelper.Translate("Msg_TZCS") + "+{0}";
            // SetData calls this only for the two types above.
            default:
                return string.Empty;
        }
    }
}
