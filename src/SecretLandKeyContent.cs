/*
 * Lets the player pick a secret-land key and use it on one slot. Keys arrive either through
 * Prepare, when this is opened as its own window, or through SetData from
 * SecretLandWindowController. They are sorted so keys with a MiJingID come first, and the first
 * one is selected. ShowKeyInfo highlights the chosen key and shows its name, description and up to
 * six rare-or-better drop previews. Use sends a MiJingUseKey request, and the matching observer
 * reports success and closes the panel the same way the backdrop does.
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

public class SecretLandKeyContent : WindowBase
{
	public UILabel NameLabel;

	public UILabel DesLabel;

	public Transform KeysOuterRoot;

	public Transform transItemOuter;

	public GameObject BtnUse;

	public GameObject BtnHelp;

	public UISprite ItemOuterBG;

	public GameObject RightArrow;

	public GameObject BtnRaid;

	public GameObject TipObj;

	public UILabel LbHelp;

	public UILabel LbRaid;

	public UISprite spBlack;

	/// <summary>
	/// Pooled key views, reused by ReShow through _getKeyItem.
	/// </summary>
	private List<SecretLandKeyItem> list_keyItem = new List<SecretLandKeyItem>();

	private List<DropItemIcon> list_drop = new List<DropItemIcon>();

	private SecretLandWindowController _controller;

	/// <summary>
	/// True while the drop panel is at its narrow width of 324.
	/// </summary>
	private bool isCollapse = true;

	/// <summary>
	/// Key currently shown; Use and Raid do nothing while it is null.
	/// </summary>
	private Item currentKeyItem;

	/// <summary>
	/// Slot whose Order goes with the use request; set only by SetData.
	/// </summary>
	private MiJingSlotInfo slotInfo;

	private List<Item> keyList = new List<Item>();

	private void Start()
	{
		UIEventListener.Get(this.BtnUse).onClick = new UIEventListener.VoidDelegate(this.OnUseKeyClick);
		UIEventListener.Get(this.RightArrow).onClick = new UIEventListener.VoidDelegate(this.OnArrowClick);
		UIEventListener.Get(this.BtnRaid).onClick = new UIEventListener.VoidDelegate(this.OnRaidClick);
		UIEventListener.Get(this.spBlack.gameObject).onClick = new UIEventListener.VoidDelegate(this.onBlackClick);
		ClientNotifier.GetInstance().Bind(this);
	}

	public void SetController(SecretLandWindowController controller)
	{
		this._controller = controller;
	}

	public void SetData(List<Item> _keyList, MiJingSlotInfo _slotInfo)
	{
		this.keyList = _keyList;
		this.slotInfo = _slotInfo;
		// Ordering on a bool puts false before true, and OrderBy is stable, so MiJingID [0, 5, 0,
		// 7] becomes [5, 7, 0, 0].
		this.keyList = (from t in this.keyList
		orderby t.Data.MiJingID == 0
		select t).ToList<Item>();
		UnityHelper.ReShow<SecretLandKeyItem, Item>(this.list_keyItem, this.keyList, new Func<int, SecretLandKeyItem>(this._getKeyItem), null);
		UnityHelper.RepositionUITable(this.KeysOuterRoot.gameObject);
		// Both callers in this document pass a non-empty list, so the first key after sorting is
		// selected.
		this.ShowKeyInfo(this.keyList.Get(0));
	}

	public override IEnumerator Prepare(params object[] vars)
	{
		// With no arguments, the window opens with no data set.
		if (vars.Length > 0)
		{
			MiJingSlotInfo slotInfo = (MiJingSlotInfo)vars.Get(0);
			List<Item> keyList = (from i in LocalCache.Gamer.ItemList
			where i.Data.Type == ItemType.MiJingKey
			select i).ToList<Item>();
			keyList = (from t in keyList
			orderby t.Data.MiJingID == 0
			select t).ToList<Item>();
			// With no keys, a message is shown and the panel is left without data.
			if (keyList.Count == 0)
			{
				UIManager.ShowMessage(this, string.Empty + TranslationHelper.Translate("Msg_MYZDRHYC") + string.Empty, false);
				return base.Prepare(vars);
			}
			this.SetData(keyList, slotInfo);
		}
		return base.Prepare(vars);
	}

	private void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	private void ShowKeyInfo(Item key)
	{
		this.currentKeyItem = key;
		int i = 0;
		int count = this.list_keyItem.Count;
		while (i < count)
		{
			SecretLandKeyItem secretLandKeyItem = this.list_keyItem[i];
			// Matching is by ItemID, so every view holding that item ID is highlighted.
			if (secretLandKeyItem.Item != null && secretLandKeyItem.Item.ItemID == key.ItemID)
			{
				secretLandKeyItem.SetActive(true);
			}
			else
			{
				secretLandKeyItem.SetActive(false);
			}
			i++;
		}
		MiJingSource source = SourceCache<MiJingSource>.GetSource(key.Data.MiJingID);
		// For an unknown MiJingID, the highlight has already moved, but the labels and drops of
		// the previous key stay.
		if (source == null)
		{
			return;
		}
		this.NameLabel.text = source.Name;
		this.DesLabel.text = source.Description;
		// Takes Blingbling cards that either have no level bounds (both 0) or whose inclusive
		// range holds the player's level; at level 30, 20–40 and 0–0 match, while 35–50 does not.
		List<MiJingCardConfig> cards = (from c in source.CardList
		where c.Type == MiJingCardType.Blingbling && (c.LevelMax == 0 && c.LevelMin == 0 || (c.LevelMin <= LocalCache.Gamer.Level && LocalCache.Gamer.Level <= c.LevelMax))
		select c).ToList<MiJingCardConfig>();
		List<int> dropItemIDs = new List<int>();
		// Key item 1813 skips the card lookup and uses a fixed list of three drop IDs.
		if (key.ItemID != 1813)
		{
			if (cards.Count > 0)
			{
				// Only the first matching card's drop group is used.
				int dropGroupID = cards.Get(0).DropGroupID;
				dropItemIDs = ItemDropHelper.GetAllDropItemIDList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupID));
			}
			else
			{
				// If no card fits the level, any Blingbling card is used; if there are none, the
				// drop list stays empty.
				cards = (from c in source.CardList
				where c.Type == MiJingCardType.Blingbling
				select c).ToList<MiJingCardConfig>();
				if (cards.Count > 0)
				{
					int dropGroupID = cards.Get(0).DropGroupID;
					dropItemIDs = ItemDropHelper.GetAllDropItemIDList(SourceCache<ItemDropGroupSource>.GetSource(dropGroupID));
				}
			}
		}
		else
		{
			dropItemIDs.Add(1806);
			dropItemIDs.Add(1805);
			dropItemIDs.Add(1736);
		}
		// Each ID becomes an Item of count 1, is kept only at Rare or above, sorted by highest
		// rarity first, and capped at 6.
		List<Item> shownItems = (from t in (from item in (from id in dropItemIDs
		select new Item(id, 1))
		where item.Data.Rarity >= Rarity.Rare
		select item).OrderByDescending((Item t) => t.Data.Rarity)
		select t).Take(6).ToList<Item>();
		UnityHelper.ReShow<DropItemIcon, Item>(this.list_drop, shownItems, new Func<int, DropItemIcon>(this._getItemDropIcon), null);
		UnityHelper.RepositionUITable(this.transItemOuter.gameObject);
	}

	private void onBlackClick(GameObject go)
	{
		if (this.windowType != WindowType.SecretlandUseKey)
		{
			UnityHelper.SetGOActive(this, false);
		}
		else
		{
			WindowManager.CloseWindow(this.windowType, true, true, true);
		}
	}

	private void OnKeyClick(Item key)
	{
		if (key != null && key.Data.MiJingID == 0)
		{
			return;
		}
		// Clicking the current key again does nothing, so the sound does not replay and the drops
		// are not rebuilt.
		if (this.currentKeyItem != null && this.currentKeyItem.ItemID == key.ItemID)
		{
			return;
		}
		SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.MiJingUseKey, false, string.Empty, 1f, -1f, string.Empty);
		this.ShowKeyInfo(key);
	}

	private void OnUseKeyClick(GameObject go)
	{
		if (this.currentKeyItem == null)
		{
			return;
		}
		// Sends the key's ItemID and the slot Order; the panel stays open until OnMiJingUseKey
		// runs.
		ClientHelper.SendRequest(this, GameRequestType.MiJingUseKey, new object[]
		{
			this.currentKeyItem.ItemID,
			this.slotInfo.Order
		});
		SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.MiJingUseKey, false, string.Empty, 1f, -1f, string.Empty);
	}

	private void OnArrowClick(GameObject go)
	{
		if (this.isCollapse)
		{
			// Expands to 580 and turns the arrow to -90°; collapsing restores 324 and 90°.
			this.ItemOuterBG.width = 580;
			this.RightArrow.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			this.isCollapse = false;
		}
		else
		{
			this.ItemOuterBG.width = 324;
			this.RightArrow.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			this.isCollapse = true;
		}
	}

	private void OnRaidClick(GameObject go)
	{
		if (this.currentKeyItem == null)
		{
			return;
		}
		MiJingSource source = SourceCache<MiJingSource>.GetSource(this.currentKeyItem.Data.MiJingID);
		if (source == null)
		{
			return;
		}
		// Each click toggles the tip, and its texts are refreshed every time, with a placeholder
		// shown when a text is empty.
		bool activeSelf = this.TipObj.activeSelf;
		UnityHelper.SetGOActive(this.TipObj, !activeSelf);
		string raidText = source.RaidText;
		string helpText = source.HelpText;
		this.LbHelp.text = ((!string.IsNullOrEmpty(helpText)) ? helpText : "?????");
		this.LbRaid.text = ((!string.IsNullOrEmpty(raidText)) ? raidText : "?????");
	}

	/// <summary>
	/// Reached through the ClientNotifier binding made in Start.
	/// </summary>
	[Observer(GameLogType.MiJingUseKey)]
	public void OnMiJingUseKey(GameEvent evt)
	{
		UIManager.ShowMessage(this, string.Empty + TranslationHelper.Translate("Msg_KQMJCG") + "!", false);
		if (this.windowType != WindowType.SecretlandUseKey)
		{
			UnityHelper.SetGOActive(this, false);
		}
		else
		{
			WindowManager.CloseWindow(this.windowType, true, true, true);
		}
	}

	/// <summary>
	/// Returns the pooled view at index or loads the prefab under KeysOuterRoot; the click hookup
	/// to OnKeyClick happens inside the creation delegate.
	/// </summary>
	private SecretLandKeyItem _getKeyItem(int index)
	{
		SecretLandKeyItem orCreateNewComponent = UnityHelper.GetOrCreateNewComponent<SecretLandKeyItem>(this.list_keyItem, index, delegate()
		{
			GameObject gameObject = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/SecretLand/SecretLandKeyItem", 0f, 0f, 0f);
			gameObject.transform.parent = this.KeysOuterRoot;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.eulerAngles = Vector3.zero;
			SecretLandKeyItem component = gameObject.GetComponent<SecretLandKeyItem>();
			component.OnKeyClick = new Action<Item>(this.OnKeyClick);
			return component;
		});
		return orCreateNewComponent;
	}

	private DropItemIcon _getItemDropIcon(int index)
	{
		// Drop icons are created under transItemOuter, and their scale and rotation are reset each
		// time.
		DropItemIcon dropItemIcon = UnityHelper.CreateComponent<DropItemIcon>(this.list_drop, index, "UI/Components/Copy/DropItemIcon", this.transItemOuter);
		dropItemIcon.transform.localScale = Vector3.one;
		dropItemIcon.transform.localRotation = Quaternion.Euler(Vector3.zero);
		return dropItemIcon;
	}
}
