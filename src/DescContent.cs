/*
 * Fills a description popup with a title, a left text and a center text.
 */
using UnityEngine;

public class DescContent : EffectAnimator
{
	public UILabel txtTitle;
	public UILabel txtCenter;
	public UILabel txtLeft;

	void Start()
	{
	}

	public void SetData(string title, string desc, string breaf)
	{
        // An empty title is replaced by the translated Msg_XTMS text.
        txtTitle.text = title == string.Empty ? string.Empty + TranslationHelper.Translate("Msg_XTMS") + string.Empty : title;
	    txtLeft.text = desc;
        txtCenter.text = breaf;
	}

}
