/*
 * Main secret-land window. It always has a list content, and it creates the key and ladder panels
 * lazily under ContentRoot the first time their properties are read. Prepare hands the list this
 * controller and the player's MiJingData. The MiJingSlotDataRenew observer redraws the list
 * whenever slot data changes. OpenKeyList gathers the player's keys and shows the key panel, and
 * the question button shows a rules tip built from translated lines.
 */
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SecretLandWindowController : WindowBase
{
	public Transform ContentRoot;

	public SecretLandListContent SecretLandListContent;

	public ButtonBase btnQuest;

	private SecretLandKeyContent _secretLandKeyContent;

	private SecretLandLadderContent _secretLandLadderContent;

	public SecretLandKeyContent SecretLandKeyContent
	{
		// First access loads the prefab and links it back to this controller; later accesses reuse
		// that instance.
		get
		{
			if (this._secretLandKeyContent == null)
			{
				this._secretLandKeyContent = UnityHelper.CreateContent<SecretLandKeyContent>(this, "UI/Components/SecretLand/SecretLandKeyContent", this.ContentRoot);
				this._secretLandKeyContent.SetController(this);
			}
			return this._secretLandKeyContent;
		}
	}

	public SecretLandLadderContent SecretLandLadderContent
	{
		get
		{
			if (this._secretLandLadderContent == null)
			{
				this._secretLandLadderContent = UnityHelper.CreateContent<SecretLandLadderContent>(this, "UI/Components/SecretLand/SecretLandLadderContent", this.ContentRoot);
				this._secretLandLadderContent.SetController(this);
			}
			return this._secretLandLadderContent;
		}
	}

	private void Start()
	{
		ClientNotifier.GetInstance().Bind(this);
		UIEventListener.Get(this.btnQuest.gameObject).onClick = new UIEventListener.VoidDelegate(this.onQuestClick);
	}

	private void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	public override IEnumerator Prepare(params object[] vars)
	{
		this.SecretLandListContent.SetController(this);
		this.SecretLandListContent.SetData(LocalCache.Gamer.MiJingData);
		return base.Prepare(vars);
	}

	public void OpenKeyList(bool isOpen, MiJingSlotInfo slotInfo)
	{
		if (isOpen)
		{
			// Keys are gathered unsorted here; SecretLandKeyContent.SetData does the sorting.
			List<Item> list = (from i in LocalCache.Gamer.ItemList
			where i.Data.Type == ItemType.MiJingKey
			select i).ToList<Item>();
			// With no keys, a message is shown and the key panel is never created.
			if (list.Count == 0)
			{
				UIManager.ShowMessage(this, string.Empty + TranslationHelper.Translate("Msg_MYZDRHYC") + string.Empty, false);
				return;
			}
			// The panel is activated before SetData, so its contents are filled while it is
			// visible.
			NGUITools.SetActive(this.SecretLandKeyContent.gameObject, true);
			this.SecretLandKeyContent.SetData(list, slotInfo);
		}
		else if (this._secretLandKeyContent != null)
		{
			NGUITools.SetActive(this.SecretLandKeyContent.gameObject, false);
		}
	}

	public void OpenMiJingLadder(int mijingID, bool isOpen)
	{
	}

	private void onQuestClick(GameObject go)
	{
		// Each rule is a bullet; the separators hold a literal backslash followed by n, not a
		// newline character.
		string text = string.Concat(new string[]
		{
			"◆",
			TranslationHelper.Translate("Msg_MGMJRKDHZGDSJKQ"),
			"。\\n◆",
			TranslationHelper.Translate("Msg_MTSCTZWCDMJRKHBWKJZTxKYSYMJYCLKQDYDMJ"),
			"。\\n◆",
			TranslationHelper.Translate("Msg_GJNZMJZHDFSKYHDXYDJL"),
			"。\\n◆",
			TranslationHelper.Translate("Msg_RGNDHDDFSBMYxKYJXZSxDHXHZSCS"),
			"。\\n◆",
			TranslationHelper.Translate("Msg_ZZZJSSZQNHDDZGJF"),
			"。\\n◆",
			TranslationHelper.Translate("Msg_ZMJZRYZDSWDHKCYDDTSSJxBZQDZXFH"),
			"。\\n◆",
			TranslationHelper.Translate("Msg_TSSJHJHQZJS"),
			"\\n◆",
			TranslationHelper.Translate("Msg_MTZS4DJZZSYMJRK"),
			"。"
		});
		Tip.ShowNormalTip(string.Empty + TranslationHelper.Translate("Msg_MJGZ") + string.Empty, text, go, TipPosition.LeftAbreast, new RectOffset(0, 0, -40, 0), false);
	}

	[Observer(GameLogType.MiJingSlotDataRenew)]
	public void OnMiJingSlotDataRenew(GameEvent evt)
	{
		this.SecretLandListContent.SetData(LocalCache.Gamer.MiJingData);
	}
}
