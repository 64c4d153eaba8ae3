/*
 * Shows a one-button alert on the shared confirm panel, using the translated Msg_QD text when
 * okTxt is empty and calling okFun only when one is given.
 */
using Destiny.Framework;
using System;
using UnityEngine;

public static class Alert
{
	public static void Show(string title, object content, Action okFun = null, string okTxt = "", bool hasColor = false)
	{
		if (okTxt == string.Empty)
		{
			okTxt = TranslationHelper.Translate("Msg_QD");
		}
		ConfirmPanel confirmPanel = Confirm.getConfirmPanel();
		confirmPanel.Reset();
		confirmPanel.ShowAlert(title, content, delegate
		{
			if (okFun != null)
			{
				okFun();
			}
		}, okTxt, hasColor);
	}
}
