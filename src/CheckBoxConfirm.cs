/*
 * Opens the shared confirm panel with a checkbox and passes the checkbox state to okFun or
 * cancelFun when they are given. One overload labels the checkbox with text and the other shows a
 * cost type and value. Both call Reset on the panel before showing it.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using UnityEngine;

public class CheckBoxConfirm
{
	public CheckBoxConfirm()
	{
	}

	public static void Show(string title, object content, string checkBoxText, bool defaultChecked, Action<bool> okFun = null, Action<bool> cancelFun = null)
	{
		ConfirmPanel confirmPanel = Confirm.getConfirmPanel();
		confirmPanel.Reset();
		// The wrappers skip a null callback, so the panel is always handed a non-null delegate.
		confirmPanel.ShowCheckBoxConfirm(title, content, checkBoxText, defaultChecked, delegate(bool isChecked)
		{
			if (okFun != null)
			{
				okFun(isChecked);
			}
		}, delegate(bool isChecked)
		{
			if (cancelFun != null)
			{
				cancelFun(isChecked);
			}
		});
	}

	public static void Show(string title, object content, GameValueType costType, int costValue, bool defaultChecked, Action<bool> okFun = null, Action<bool> cancelFun = null)
	{
		ConfirmPanel confirmPanel = Confirm.getConfirmPanel();
		confirmPanel.Reset();
		confirmPanel.ShowCheckBoxConfirm(title, content, costType, costValue, defaultChecked, delegate(bool isChecked)
		{
			if (okFun != null)
			{
				okFun(isChecked);
			}
		}, delegate(bool isChecked)
		{
			if (cancelFun != null)
			{
				cancelFun(isChecked);
			}
		});
	}
}
