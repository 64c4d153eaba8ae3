/*
 * Shows a countdown dialog on the shared confirm panel and keeps that panel in a CacheManager slot
 * so Hide can close it. The slot is cleared as soon as either the confirm or the cancel callback
 * runs, so a later Hide does nothing.
 */
using Destiny.Framework;
using System;
using UnityEngine;

public class CountdownConfirm
{
	public CountdownConfirm()
	{
	}

	private static ConfirmPanel _confirm
	{
		get
		{
			return CacheManager.CountdownConfirm_confirm;
		}
		set
		{
			CacheManager.CountdownConfirm_confirm = value;
		}
	}

	public static void Show(string title, object content, ProgressBar bar, float totalSec, string confirmTxt, Action triggerAction, Action confirmAction, Action cancelAction, float itv = 1f)
	{
		ConfirmPanel confirmPanel = Confirm.getConfirmPanel();
		confirmPanel.Reset();
		confirmPanel.ShowCountDownContent(title, content, bar, totalSec, confirmTxt, triggerAction, delegate
		{
			CountdownConfirm._confirm = null;
			if (confirmAction != null)
			{
				confirmAction();
			}
		}, delegate
		{
			CountdownConfirm._confirm = null;
			if (cancelAction != null)
			{
				cancelAction();
			}
		}, 1f);
		// Set after ShowCountDownContent returns; Hide before this point finds no stored panel.
		CountdownConfirm._confirm = confirmPanel;
	}

	public static void Hide()
	{
		if (CountdownConfirm._confirm != null)
		{
			CountdownConfirm._confirm.CloseConfirm();
		}
	}
}
