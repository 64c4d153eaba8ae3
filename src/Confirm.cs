/*
 * Manages the confirm panel that the other dialog helpers share. The panel is instantiated from a
 * cached prefab under the NGUI root, and its reference is kept in a CacheManager slot.
 * getConfirmPanel returns the stored panel while it is idle and creates a new one when it is
 * missing or already showing, so a dialog opened over another gets its own panel. Show reads the
 * panel through getConfirmPanel, restores the NGUI layer and origin if SetConfirmLayer moved it,
 * resets it, and then wraps the callbacks.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using UnityEngine;

public class Confirm
{
	public Confirm()
	{
	}

	/// <summary>
	/// The reference lives in a CacheManager field rather than in a field of this class.
	/// </summary>
	private static ConfirmPanel _confirmPanel
	{
		get
		{
			return CacheManager.Confirm__confirmPanel;
		}
		set
		{
			CacheManager.Confirm__confirmPanel = value;
		}
	}

	private static GameObject getConfirmPrefab()
	{
		return CacheManager.GetCache("FirstLoad/UI/Components/Common/ConfirmPanel");
	}

	public static ConfirmPanel getConfirmPanel()
	{
		GameObject confirmPrefab = Confirm.getConfirmPrefab();
		// An active, enabled panel is still in use, so a fresh instance replaces the stored
		// reference. A destroyed Unity object also compares equal to null here.
		if (Confirm._confirmPanel == null || Confirm._confirmPanel.isActiveAndEnabled)
		{
			GameObject panelObject = UnityEngine.Object.Instantiate<GameObject>(confirmPrefab);
			// Places the instance at the UI root origin at unit scale on the NGUI layer.
			panelObject.transform.parent = UIManager.Root;
			panelObject.transform.localPosition = Vector3.zero;
			panelObject.transform.localScale = Vector3.one;
			panelObject.layer = Layer.NGUI;
			Confirm._confirmPanel = panelObject.GetComponent<ConfirmPanel>();
		}
		return Confirm._confirmPanel;
	}

	public static void Show(string title, object content, Action okFun = null, Action cancelFun = null, string txtConfirm = "", string txtCancel = "")
	{
		// Title and button texts are run through translation. Empty button texts fall back to the
		// Msg_QD and Msg_QX keys.
		title = TranslationHelper.Translate(title);
		if (txtConfirm == string.Empty)
		{
			txtConfirm = TranslationHelper.Translate("Msg_QD");
		}
		else
		{
			txtConfirm = TranslationHelper.Translate(txtConfirm);
		}
		if (txtCancel == string.Empty)
		{
			txtCancel = TranslationHelper.Translate("Msg_QX");
		}
		else
		{
			txtCancel = TranslationHelper.Translate(txtCancel);
		}
		ConfirmPanel confirmPanel = Confirm.getConfirmPanel();
		// SetConfirmLayer may have moved the panel to another layer and position. This puts it
		// back before the panel is reused.
		if (confirmPanel.gameObject.layer != Layer.NGUI)
		{
			Confirm.ResetConfirmLayer();
		}
		confirmPanel.Reset();
		confirmPanel.ShowConfirm(title, content, delegate
		{
			if (okFun != null)
			{
				okFun();
			}
		}, delegate
		{
			if (cancelFun != null)
			{
				cancelFun();
			}
		}, txtConfirm, txtCancel);
	}

	/// <summary>
	/// Unlike the text overload, this one passes title and a given txtConfirm through untranslated
	/// and takes no cancel text.
	/// </summary>
	public static void Show(string title, object content, GameValueType costType, int costValue, Action okFun = null, Action cancelFun = null, string txtConfirm = "", bool hasColor = false)
	{
		if (txtConfirm == string.Empty)
		{
			txtConfirm = TranslationHelper.Translate("Msg_QD");
		}
		ConfirmPanel confirmPanel = Confirm.getConfirmPanel();
		if (confirmPanel.gameObject.layer != Layer.NGUI)
		{
			Confirm.ResetConfirmLayer();
		}
		confirmPanel.Reset();
		confirmPanel.ShowConfirm(title, content, costType, costValue, delegate
		{
			if (okFun != null)
			{
				okFun();
			}
		}, delegate
		{
			if (cancelFun != null)
			{
				cancelFun();
			}
		}, txtConfirm, hasColor);
	}

	/// <summary>
	/// Uses the stored panel if there is one and otherwise gets one. Inactive children are not
	/// returned by GetComponentsInChildren without includeInactive, so they keep their old layer.
	/// </summary>
	public static void SetConfirmLayer(int layer, int targetX, int targetZ)
	{
		ConfirmPanel confirmPanel = (Confirm._confirmPanel != null) ? Confirm._confirmPanel : Confirm.getConfirmPanel();
		foreach (Transform transform in confirmPanel.GetComponentsInChildren<Transform>())
		{
			transform.gameObject.layer = layer;
		}
		confirmPanel.gameObject.layer = layer;
		confirmPanel.transform.localPosition = new Vector3(targetX, 0f, targetZ);
	}

	/// <summary>
	/// Reverses SetConfirmLayer by setting the NGUI layer and moving the panel back to the origin.
	/// </summary>
	private static void ResetConfirmLayer()
	{
		ConfirmPanel confirmPanel = Confirm.getConfirmPanel();
		foreach (Transform transform in confirmPanel.GetComponentsInChildren<Transform>())
		{
			transform.gameObject.layer = Layer.NGUI;
		}
		confirmPanel.gameObject.layer = Layer.NGUI;
		confirmPanel.transform.localPosition = Vector3.zero;
	}
}
