/*
 * Hosts the secret-land detail panel and passes slot or display data to its
 * SecretLandDetailContentNew child, which does the drawing. Prepare takes the slot from the first
 * window argument, and the RenewData overloads refresh it later. Clicking the black backdrop, or
 * calling CloseEvent, closes the window through WindowManager when it was opened as the
 * SecretLandDetail window type, and otherwise only hides this object.
 */
using Destiny;
using Destiny.Core;
using Destiny.Game;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SecretLandDetailWindowController : WindowBase
{
	public Transform UIRootTransform;

	public SecretLandDetailContentNew SecretLandDetailContent;

	public UISprite spBlack;

	private void Start()
	{
		UIEventListener.Get(this.spBlack.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnReturnClick);
		ClientNotifier.GetInstance().Bind(this);
	}

	private void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	public override IEnumerator Prepare(params object[] vars)
	{
		// The "as" cast yields null when the first argument is not a MiJingSlotInfo, and that null
		// is passed on as is; vars must hold at least one element.
		MiJingSlotInfo mjSlotInfo = (vars[0] as MiJingSlotInfo);
		this.SecretLandDetailContent.SetData(mjSlotInfo);
		yield return 0;
		yield break;
	}

	public void RenewData(MiJingSlotInfo mjSlotInfo)
	{
		this.SecretLandDetailContent.SetData(mjSlotInfo);
	}

	/// <summary>
	/// time defaults to -1 and is passed through unchanged.
	/// </summary>
	public void RenewData(MiJingDisplay_UI data, int time = -1)
	{
		this.SecretLandDetailContent.RenewForMijingSource(data, time);
	}

	public void OnReturnClick(GameObject go)
	{
		if (this.windowType == WindowType.SecretLandDetail)
		{
			WindowManager.CloseWindow(this.windowType, true, true, true);
		}
		else
		{
			UnityHelper.SetGOActive(this, false);
		}
	}

	/// <summary>
	/// Same close rule as OnReturnClick, but without the GameObject parameter so code can call it
	/// directly.
	/// </summary>
	public void CloseEvent()
	{
		if (this.windowType == WindowType.SecretLandDetail)
		{
			WindowManager.CloseWindow(this.windowType, true, true, true);
		}
		else
		{
			UnityHelper.SetGOActive(this, false);
		}
	}
}
