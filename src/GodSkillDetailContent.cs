/*
 * Shows the stone fitted in one slot of a pet, and the other stones of the same gear type and
 * stone type as icons. SetData records the pet, slot and stone, fills the detail panel through
 * renewDetailData, and builds the icon lists through renewStoneList, which splits candidates into
 * an open list and a lock list. Clicking an owned icon makes it the chosen item, redraws the
 * detail panel and passes the swap to the window controller. RenewStoneStatus later re-reads the
 * slot from the pet to refresh icons and details. SetController must run before any owned-icon
 * click, because equipPetStone calls _godWindowController without a null check.
 */
using Destiny.Game;
using Destiny.Framework;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GodSkillDetailContent : EffectAnimator
{
	public GameObject stoneInfoObj;
	public UILabel txtEmpty;
	public UILabel txtStoneName;
	public UILabel txtStoneNo;
	public GodSkillItem stoneIcon;
	public UILabel txtCooldown;
	public GameObject BtnAdd;
	public UILabel txtDesc;
	public Transform transAttList;
	public List<WikiGodSkillAttrItem> ListAttItems;
	public List<WikiGodSkillItem> ListSkillItems;
	public Transform TableOuter;
	public UIScrollView mScrollView;
	public Transform transGetOuter;
	public GameObject GetListObj;
	public Transform transCollectOuter;
	public GameObject CollectListObj;
	public Transform transSpecialLabel;
	public List<GodSkillItem> listOpenItem = new List<GodSkillItem>();
	public List<GodSkillItem> listLockItem = new List<GodSkillItem>();
	public ButtonBase btnComment;

	/// <summary>
	/// The Stone_UI last passed to renewDetailData. OnAddClick and yieldToRefresh read it to get
	/// the stone's source and type.
	/// </summary>
	private Stone_UI curStone;
	private GodWindowController _godWindowController;

	/// <summary>
	/// The stone ID in the slot, set by SetData and replaced by RenewStoneStatus only when the slot
	/// holds a non-default stone.
	/// </summary>
	public int OriginStoneID;
    public int CurrentStoneID;
	public int PetID;
	/// <summary>
	/// Slot data matched by position in SetData. Its Position is the target slot sent to
	/// ChangeStone.
	/// </summary>
	private PetStoneData stoneData;
	private int CurPosition;
	private Pet CurPet;
	/// <summary>
	/// The highlighted icon. SetData clears it so a highlight from an earlier pet or slot is not
	/// kept.
	/// </summary>
	private GodSkillItem curChooseSkillItem;
	private WikiGodSkillDetailContent _stoneDetail;
	private CommentListContent _commentList;

	/// <summary>
	/// The detail popup is created under this transform on first access, then reused for every
	/// later unowned-icon click.
	/// </summary>
	public WikiGodSkillDetailContent StoneDetailCtx
	{
		get
		{
			if (_stoneDetail == null)
			{
				_stoneDetail = UnityHelper.CreateContent<WikiGodSkillDetailContent>(this, "UI/Components/Wiki/WikiGodSkillDetailContent", transform);
			}
			return _stoneDetail;
		}
	}

	/// <summary>
	/// Created on first access, like StoneDetailCtx, and reused by every comment click.
	/// </summary>
	public CommentListContent CommentList
	{
		get
		{
			if (_commentList == null)
			{
				_commentList = UnityHelper.CreateContent<CommentListContent>(this, "UI/Components/Common/CommentListContent", transform);
			}
			return _commentList;
		}
	}

	public void SetController(GodWindowController controller)
	{
		_godWindowController = controller;
	}

	/// <summary>
	/// btnComment and BtnAdd must both be assigned, or binding fails here.
	/// </summary>
	void Start()
	{
		UIEventListener.Get(BtnAdd).onClick = OnAddClick;
        UIEventListener.Get(btnComment.gameObject).onClick = onCommentClick;
	}

	#region ExternalAPI
	public void SetData(Pet pet, int currentStoneID, int position)
	{
		if (curChooseSkillItem != null)
		{
			curChooseSkillItem.IsChoosed = false;
		}
		curChooseSkillItem = null;

		CurPet = pet;
		PetID = pet.PetID;
		CurPosition = position;
		OriginStoneID = currentStoneID;
		// The slot is matched by Position rather than by list index.
		stoneData = pet.Data.StoneDataList.Find(s => s.Position == position);
	    
        var stoneSource = SourceCache<StoneSource>.GetSource(currentStoneID);
        var stone_ui = new Stone_UI
        {
            Stone = PetHelper.GetStone(LocalCache.Gamer, currentStoneID),
            StoneSource = stoneSource,
            Position = position,
            FragmentNum = PetHelper.GetStoneFragmentNum(LocalCache.Gamer, currentStoneID)
        };

	    CurrentStoneID = currentStoneID;
		renewDetailData(stone_ui);
		// renewStoneList relies on PetID, which was assigned a few lines above.
		renewStoneList(stone_ui);

		// A default ID means an empty slot, so the info block is hidden and txtEmpty is shown
		// instead.
		var isDefaultID = PetUIHelper.IsDefaultStoneID(currentStoneID);
		UnityHelper.SetGOActive(stoneInfoObj, !isDefaultID);
		UnityHelper.SetGOActive(txtEmpty, isDefaultID);

        // The comment count is queried only for a nonzero ID. With ID 0, btnComment keeps whatever
        // visibility it had before.
        if (CurrentStoneID != 0)
        {
            ClientHelper.SendRequest(this, GameRequestType.QueryCommentNumber, 3, CurrentStoneID);
            btnComment.txtNum.GetComponent<CommentNumLabel>().SourceID = CurrentStoneID;
            UnityHelper.SetGOActive(btnComment, GlobalVar.IsSystemCommentOpen);
        }
	}

	public void RenewStoneStatus()
	{
		// Only icons that are active and not flagged IsUnGet are refreshed here. i holds the count
		// and k is the index.
		var listOpend = listOpenItem.FindAll(t => t.isActiveAndEnabled && !t.IsUnGet);
		for (int i = listOpend.Count, k = 0; k < i; k++)
		{
			var item = listOpend.Get(k);
			item.RenewStatus(PetID);
		}

		// If SetData has never run, only the icon refresh above takes place.
		if (CurPet == null)
		{
			return;
		}

		var petList = CurPet.StoneList;
		var petStone = petList.Find(t => t.Position == CurPosition);
		if (petStone == null)
		{
			return;
		}

		var isDefaultID = PetUIHelper.IsDefaultStoneID(petStone.StoneID);
		UnityHelper.SetGOActive(stoneInfoObj, !isDefaultID);
		UnityHelper.SetGOActive(txtEmpty, isDefaultID);

		// When the slot now holds a default stone, the detail panel is not redrawn and
		// OriginStoneID keeps its old value.
		if (!isDefaultID)
		{
			OriginStoneID = petStone.StoneID;
			var stone = PetHelper.GetStone(LocalCache.Gamer, OriginStoneID);
			var stoneSource = SourceCache<StoneSource>.GetSource(OriginStoneID);

		    CurrentStoneID = OriginStoneID;
		    var fragmentNum = PetHelper.GetStoneFragmentNum(LocalCache.Gamer, CurrentStoneID);
			var stone_ui = new Stone_UI
			{
				Stone = stone,
				StoneSource = stoneSource,
				Position = CurPosition,
				FragmentNum = fragmentNum
			};
			renewDetailData(stone_ui);
		    // This second pass refreshes every pooled open icon, inactive ones included.
		    listOpenItem.ForEach(t => t.RenewStatus(CurPet.PetID));
		}
    }
	#endregion

	#region Methods
	/// <summary>
	/// curStone is stored before the null check, so it is updated even when nothing gets drawn.
	/// </summary>
	private void renewDetailData(Stone_UI uidata)
	{
		curStone = uidata;
		if (uidata == null || CurPet== null)
		{
			return;
		}

		txtStoneName.text = uidata.StoneSource.Name;
		txtStoneNo.text = "No." + uidata.StoneSource.Order.ToString("000");
		stoneIcon.SetData(uidata);
		stoneIcon.ShowShadow(false);
		var level = CurPet.Level;
		// Calculation source 1 maps the pet level to the value used for the ability level. If that
		// source is missing, the raw pet level is used.
		var source = SourceCache<CalculationSource>.GetSource(1);
		if (source != null)
		{
			var keyValeInt = source.KeyValueList.FirstOrDefault(c => c.Key == CurPet.Level);
			level = keyValeInt.Value;
		}

        // Example with FirstUpgradeLevel 10 and AbilityLevelRatio 5: a value of 5 gives 1 +
        // floor(0.5) = 1, and 10 gives 2. A value of 23 takes the else branch and gives 2 +
        // floor(13/5) = 4.
        if (level <= uidata.StoneSource.FirstUpgradeLevel)
		{
			level = 1 + Mathf.FloorToInt(level / uidata.StoneSource.FirstUpgradeLevel);
		}
		else
		{
			level = 2 + Mathf.FloorToInt((level - uidata.StoneSource.FirstUpgradeLevel) / uidata.StoneSource.AbilityLevelRatio);
		}

        txtDesc.text = UIHelper.GetAbilityDescription(uidata.StoneSource.Description, level, false);
		txtCooldown.text = string.Format("{0}''", uidata.StoneSource.Cooldown);
		// Non-ability traits fill the attribute rows and ability traits fill the skill rows. Spare
		// rows are hidden, and traits beyond the row count are not shown.
		var list = uidata.StoneSource.TraitList.Where(t => !t.IsAbility).ToList();
		var count = ListAttItems.Count;
		for (int i = 0; i < count; i++)
		{
			var item = ListAttItems.Get(i);
			if (list.Count > i)
			{
				UnityHelper.SetGOActive(item, true);
				item.SetData(list.Get(i));
			}
			else
			{
				UnityHelper.SetGOActive(item, false);
			}
		}
		// The table is repositioned after toggling rows so that hidden rows leave no gaps.
		UnityHelper.RepositionUITable(transAttList.gameObject);
		#region 战技
		var listAbility = uidata.StoneSource.TraitList.Where(t => t.IsAbility).ToList();
		count = ListSkillItems.Count;
		for (int i = 0; i < count; i++)
		{
			var item = ListSkillItems.Get(i);
			if (listAbility.Count > i)
			{
				UnityHelper.SetGOActive(item, true);
				item.SetData(listAbility.Get(i));
			}
			else
			{
				UnityHelper.SetGOActive(item, false);
			}
		}
		#endregion

		// BtnAdd is hidden every time the detail panel is redrawn.
		UnityHelper.SetGOActive(BtnAdd, false);
	}

	private void renewStoneList(Stone_UI stoneui)
	{
		// Special stones have no candidate list. The scroll view is hidden and the label is shown
		// by scale, not by activation.
		if (stoneui.StoneSource.Type == StoneType.Special)
		{
			NGUITools.SetActive(mScrollView.gameObject, false);
			transSpecialLabel.localScale = Vector3.one;
			return;
		}
		transSpecialLabel.localScale = Vector3.zero;
        Pet pet = PetHelper.GetPet(LocalCache.Gamer, PetID);
		var openList = new List<Stone_UI>();
		var lockList = new List<Stone_UI>();

		// Candidates are the pet's stones with the same GearType and Type as the displayed stone.
		// GetStoneList fills openList and lockList from them.
		var preStoneList = pet.StoneList.Where(t => t.Data.GearType == stoneui.StoneSource.GearType && t.Data.Type == stoneui.StoneSource.Type).ToList();
		PetHelper.GetStoneList(PetID, preStoneList, stoneui.StoneSource, openList, lockList);
		renewOpenStoneList(openList);
		renewLockStoneList(lockList);

		UnityHelper.RepositionUITable(TableOuter.gameObject);
		// Toggling the scroll view off and on, then calling ResetPosition, makes it take the
		// repositioned table as its new content and start at its rest position.
		mScrollView.gameObject.SetActive(false);
		mScrollView.gameObject.SetActive(true);
		mScrollView.ResetPosition();

	}

	private void renewOpenStoneList(List<Stone_UI> list)
	{
		// Every pooled icon is hidden first. _getOpenItem then reactivates only the indices still
		// needed.
		var count = listOpenItem.Count;
		for (int i = 0; i < count; i++)
		{
			var item = listOpenItem.Get(i);
			UnityHelper.SetGOActive(item, false);
		}
        var outerTrans = transGetOuter;
		count = list.Count;
		for (int i = 0; i < count; i++)
		{
			var item = _getOpenItem(i);
			var data = list.Get(i);
			item.SetData(data);
			// The shadow marks a stone that is neither in use nor owned.
			item.ShowShadow(!data.IsUsing && data.Stone == null);

			var noviceTag = item.gameObject.AddComponent<NoviceClickTag>();
			// The tag follows list order, so index 0 is always the first open stone.
			noviceTag.Tag = "DestinyOpenStone_" + i;
		}
		UnityHelper.RepositionUITable(outerTrans.gameObject);
	}

	private void renewLockStoneList(List<Stone_UI> list)
	{
		var count = listLockItem.Count;
		for (int i = 0; i < count; i++)
		{
			var item = listLockItem.Get(i);
			UnityHelper.SetGOActive(item, false);
		}

		count = list.Count;
		for (int i = 0; i < count; i++)
		{
			var item = _getLockItem(i);
			var data = list.Get(i);
			item.SetData(data);
			item.ShowShadow(!data.IsUsing && data.Stone == null);
		}
		UnityHelper.RepositionUITable(transCollectOuter.gameObject);
	}

	/// <summary>
	/// Special stones skip this, because their scroll view was hidden by renewStoneList.
	/// </summary>
	private void yieldToRefresh()
	{
		if (curStone != null && curStone.StoneSource.Type == StoneType.Special)
		{
			return;
		}

		mScrollView.gameObject.SetActive(false);
		mScrollView.gameObject.SetActive(true);
		mScrollView.ResetPosition();
	}

	/// <summary>
	/// Once the open animation finishes, the scroll view is reset with its laid-out content.
	/// </summary>
	public override void OnOpenFinished()
	{
		base.OnOpenFinished();

		this.yieldToRefresh();
	}

	#endregion

	#region Click Event
	void OnAddClick(GameObject go)
	{
		if (curStone != null && curStone.StoneSource.FragmentItemID != 0)
		{
			var source = curStone.StoneSource;
			var number = source.FragmentItemNumber;
			// For special stones the required count is also passed as the actual count. Other
			// stones use the player's fragment count.
			var actuallyNumber = source.Type == StoneType.Special ? number : PetHelper.GetStoneFragmentNum(LocalCache.Gamer, curStone.StoneSource.StoneID);
			var materialItem = new MaterialItem
			{
				ItemID = source.FragmentItemID,
				Number = number,
				ActuralNumber = actuallyNumber
			};
			UIManager.OpenMaterialFromList(materialItem, false);
		}
	}

	/// <summary>
	/// Clicking an unowned stone only opens the detail popup and does not change the selection.
	/// Clicking the already chosen icon again does nothing.
	/// </summary>
	void OnIconClick(GameObject go)
	{
		var skillItem = go.GetComponent<GodSkillItem>();
		if (skillItem.stoneUI.Stone == null)
		{
			UnityHelper.SetGOActive(StoneDetailCtx, true);
			StoneDetailCtx.RefreshDisplay(skillItem.stoneUI);
			return;
		}

		if (curChooseSkillItem == skillItem)
		{
			return;
		}
		if (curChooseSkillItem != null)
		{
			curChooseSkillItem.IsChoosed = false;
		}
		curChooseSkillItem = skillItem;
		curChooseSkillItem.IsChoosed = true;

		renewDetailData(curChooseSkillItem.stoneUI);
		equipPetStone(curChooseSkillItem.stoneUI);

		SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.GodChangeStone, false);
	}

	#region 替换神格晶石
	/// <summary>
	/// Nothing is sent for a null entry, for an entry with no stone, or for an entry whose Position
	/// is above zero.
	/// </summary>
	private void equipPetStone(Stone_UI stone)
	{
		if (stone == null)
		{
			return;
		}
		if (stone.Stone == null)
		{
			return;
		}
		if (stone.Position > 0)
		{
			return;
		}

		// The icon is marked in use before the controller call. The arguments are the pet, the
		// target slot, the stone ID and the stone's own Position.
		curChooseSkillItem.IsUsing = true;
		_godWindowController.ChangeStone(PetID, stoneData.Position, stone.Stone.StoneID, stone.Position);        
	}
	#endregion

    void onCommentClick(GameObject go)
    {
        UnityHelper.SetGOActive(CommentList, true);
        CommentList.RenewData(CommentType.Stone, CurrentStoneID);
    }

	void OnStoneIconToolTip(GameObject go, bool isToolTip)
	{
		var skill = go.GetComponent<GodSkillItem>();
		if (skill == null)
		{
			return;
		}
		// Releasing the hover hides the tip. A tip is shown only when a StoneSource exists for the
		// icon's stoneID.
		if (!isToolTip)
		{
			Tip.Hide();
			return;
		}

		var source = SourceCache<StoneSource>.GetSource(skill.stoneID);
		if (source == null)
		{
			return;
		}
		Tip.ShowStoneTipWhitNoIcon(source, go, TipPosition.Crosswise, true);
	}
	#endregion

	#region ItemPool
	/// <summary>
	/// Gets the icon for this index through listOpenItem under transGetOuter. Each call resets its
	/// local transform and rebinds its click and tooltip handlers.
	/// </summary>
	GodSkillItem _getOpenItem(int index)
	{
		var item = UnityHelper.CreateComponent<GodSkillItem>(listOpenItem, index, "UI/Components/God/GodSkillIcon", transGetOuter);
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one;
		item.transform.localRotation = Quaternion.Euler(Vector3.zero);
		UIEventListener.Get(item.gameObject).onClick = OnIconClick;
		UIEventListener.Get(item.gameObject).onTooltip = OnStoneIconToolTip;
		UnityHelper.SetGOActive(item, true);
		return item;
	}
	/// <summary>
	/// Same as _getOpenItem, but uses listLockItem under transCollectOuter and binds no tooltip.
	/// </summary>
	GodSkillItem _getLockItem(int index)
	{
		var item = UnityHelper.CreateComponent<GodSkillItem>(listLockItem, index, "UI/Components/God/GodSkillIcon", transCollectOuter);
		item.transform.localPosition = Vector3.zero;
		item.transform.localScale = Vector3.one;
		item.transform.localRotation = Quaternion.Euler(Vector3.zero);
		UIEventListener.Get(item.gameObject).onClick = OnIconClick;
		UnityHelper.SetGOActive(item, true);
		return item;
	}
	#endregion
}
