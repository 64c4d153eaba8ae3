/*
 * Shows a pet's level-up panel with its level, banner, attribute rows (current and next-level
 * values), food count, two upgrade buttons and a list of stones that change at the next level.
 * RenewData stores the pet, and TryRenewData re-runs the same three refreshes on that stored pet.
 * renewStatus sets EnableFeed and petEnableMaxLevel, and both click handlers read them before
 * sending a PetFeed request. Stone icons send clicks to a detail panel that is created on first
 * use, and send presses to a tooltip. OnEnable and OnDisable raise and reset the gamer info
 * panel's depth.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;

public class GodLevelDetailContent : EffectAnimator
{
	public UILabel txtTitle;
	public UISprite spBanner;
	public UILabel txtGodLevel;
	public UILabel txtAttPrefix;
	public UIGrid gridAttOuter;
	
	public UILabel txtFoodPrefix;
	public UISprite spGodFood;
	public UILabel txtGodFood;
	public UILabel txtUpgradeTips;
	public UILabel txtMaxTips;
	public UIGrid gridCurTips;
	
	public UILabel txtStoneTitle;
	public LoopGrid gridStoneOuter;
	public UIScrollView mStoneScroller;
	public UILabel txtMaxStoneList;
	
	public CostValueButton btnLevelUP;
	public CostValueButton btnKeyUpgrade;
	
	public GameObject goLevelUpParticle;
	
	/// <summary>
	/// Pet shown by the panel; set by RenewData and read by every later refresh and by both click
	/// handlers.
	/// </summary>
	private Pet Pet;
	
	/// <summary>
	/// True when feed items exist for at least one more level. It is written only by renewStatus
	/// while the pet is below the gamer-level cap.
	/// </summary>
	private bool EnableFeed;
	private bool EnableMoney;
	
	/// <summary>
	/// Number of levels the current items can pay for, counted in renewStatus and sent with the
	/// one-click upgrade request.
	/// </summary>
	private int petEnableMaxLevel;
	
	/// <summary>
	/// Stone sources with SourceVersion of at least zero, built on the first renewStoneList call
	/// and reused afterwards.
	/// </summary>
	private List<StoneSource> mStoneListData;
	
	private List<GodLevelAttrLabel> listAttLabel = new List<GodLevelAttrLabel>();
	
	private void Start()
	{
		UIEventListener.Get(btnLevelUP.gameObject).onClick = OnUpgradeClick;
		UIEventListener.Get(btnKeyUpgrade.gameObject).onClick = OnKeyUpgradeClick;
		txtTitle.text = TranslationHelper.Translate("Msg_TSSJ");
		txtAttPrefix.text = TranslationHelper.Translate("Msg_TSJWCZYXTGSXJC");
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		goLevelUpParticle.SetActive(false);
		WindowManager.GamerInfoContent.RenewToTop(999);
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		if(WindowManager.GamerInfoContent != null)
		{
			WindowManager.GamerInfoContent.ResetDepth();
		}
	}
	
	public void RenewData(Pet pet)
	{
		Pet = pet;
		txtGodLevel.text = string.Empty + TranslationHelper.Translate("Msg_DJ") + " " + pet.Level;
		UIHelper.SetIcon(spBanner, "god_banner_" + pet.Data.Icon, "god_banner_01");
		renewStatus();
		renewAttData();
		renewStoneList();
	}
	public void ShowLevelUpParticle()
	{
		// Turning the particle off before turning it on makes activation happen again even if it
		// was already active.
		goLevelUpParticle.SetActive(false);
		goLevelUpParticle.SetActive(true);
	}
	public void TryRenewData()
	{
		// Works on the stored pet, so RenewData must have run first; the banner is not refreshed
		// here.
		txtGodLevel.text = string.Empty + TranslationHelper.Translate("Msg_DJ") + " " + Pet.Level;
		renewStatus();
		renewAttData();
		renewStoneList();
	}
	
	private void renewStatus()
	{
		ItemSource itemSource = PetHelper.NormalGodFood;
		int foodNumber = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, itemSource.ItemID);
		txtGodFood.text = foodNumber.ToString();
			
		// The cap comes from the gamer's level. At or above it both buttons are hidden, and the
		// tip text depends on whether the pet is still below the absolute GlobalVar.MaxPetLevel.
		if(Pet.Level >= PetUIHelper.GetMaxLevel(LocalCache.Gamer.Level))
		{
			UIHelper.SetTransText(txtMaxTips, (Pet.Level < GlobalVar.MaxPetLevel ? "Msg_TSDJBKCGLTDJ" : "Msg_TSDJYDZGDJ"));
			UnityHelper.SetGOActive(txtMaxTips, true);
			UnityHelper.SetGOActive(btnKeyUpgrade, false);
			UnityHelper.SetGOActive(btnLevelUP, false);
			UnityHelper.SetGOActive(txtUpgradeTips, false);
			gridCurTips.Reposition();
		}
		else
		{
			UnityHelper.SetGOActive(txtMaxTips, false);
			UnityHelper.SetGOActive(btnKeyUpgrade, true);
			UnityHelper.SetGOActive(btnLevelUP, true);
			UnityHelper.SetGOActive(txtUpgradeTips, true);
			gridCurTips.Reposition();
			
			List<Item> keyItemList = new List<Item>();
			List<Item> normalItemList = new List<Item>();
			
			int toMaxLevel = PetUIHelper.GetMaxLevel(LocalCache.Gamer.Level);
			int moreLevel = toMaxLevel - Pet.Level;
			int enableUpLevel = 0;
			
			// Asks for the cost of 1, 2, ... more levels and stops at the first empty list.
			// Example: level 20 with cap 25 gives moreLevel 5; if the lists for 1 to 3 are filled
			// and 4 is empty, enableUpLevel is 3 and the tip shows level 23.
			for(int i = 1; i <= moreLevel; ++i)
			{
				int usedMoney = 0;
				List<Item> itemList = PetHelper.GetPetFeedItemList(LocalCache.Gamer, Pet, i, ref usedMoney);
				
				if(itemList.Count == 0)
				{
					break;
				}
				else
				{
					++enableUpLevel;
					if(enableUpLevel == 1)
					{
						keyItemList = itemList;
					}
					normalItemList = itemList;
				}
			}
			
			// keyItemList holds the cost of one level and normalItemList the cost of the highest
			// reachable level, so btnLevelUP shows the single-level cost and btnKeyUpgrade the
			// full cost.
			EnableFeed = keyItemList.Count > 0;
			petEnableMaxLevel = enableUpLevel;
			
			if(EnableFeed)
			{
				UIHelper.SetTransFormat(txtUpgradeTips, "Msg_YJTSZJJ", Pet.Level + enableUpLevel);
				UnityHelper.SetGOActive(txtUpgradeTips, true);
				gridCurTips.Reposition();
				
				btnLevelUP.RenewBtn(keyItemList.Get<Item>(0));
				btnKeyUpgrade.RenewBtn(normalItemList.Get<Item>(0));
			}
			else
			{
				UnityHelper.SetGOActive(txtUpgradeTips, false);
				gridCurTips.Reposition();
				
				// Without enough food both buttons show the experience needed for one level,
				// priced in normal god food.
				Item item = new Item(PetHelper.NormalGodFood, PetHelper.GetPetUpLevelNeedExp(Pet, 1));
				
				btnLevelUP.RenewBtn(item);
				btnKeyUpgrade.RenewBtn(item);
			}
		}
	}
	
	private void renewAttData()
	{
		int maxLevel = GlobalVar.MaxPetLevel;
		
		bool isMaxLevel = Pet.Level >= maxLevel;
		int index = 0;
		// Row 0 holds the level line. Attribute rows start at index 1 and pair each current value
		// with the next-level value at the same list position.
		GodLevelAttrLabel row = _getAttLabel(index);
		row.SetLevel(Pet.Level, TranslationHelper.Translate("Msg_TSDJ"), isMaxLevel);
		
		List<AttributeValue> list = PetHelper.GetPetLevelAttributeList(Pet.Data, Pet.Level);
		List<AttributeValue> nextList = PetHelper.GetPetLevelAttributeList(Pet.Data, Pet.Level + 1);
		
		for(int i = 0, cnt = list.Count; i < cnt; ++i)
		{
			++index;
			row = _getAttLabel(index);
			AttributeValue curAtt = list.Get<AttributeValue>(i);
			AttributeValue nextAtt = nextList.Get<AttributeValue>(i);
			row.SetData(curAtt, nextAtt, isMaxLevel);
		}
	}
	
	private void renewStoneList()
	{
		int maxLevel = GlobalVar.MaxPetLevel;
		
		if(mStoneListData == null)
		{
			mStoneListData = 
				SourceCache<StoneSource>.GetSourceList()
					.Where(
						delegate(StoneSource t)
						{
							return t.SourceVersion >= 0;
						}).ToList();
		}
		
		
		UIHelper.SetTransText(txtStoneTitle, Pet.Level >= maxLevel ? "Msg_SXLTMDDJQ" : "Msg_GTSJSXLTMDDJQ");
		
		txtMaxStoneList.text = Pet.Level < maxLevel ? string.Empty : string.Format(TranslationHelper.Translate("Msg_TYTMJHSYQHZZG"), Pet.Data.PetTitle);
		
		if(Pet.Level < maxLevel)
		{
			int nextLevel = Pet.Level + 1;
			
			List<StoneSource> list = 
				mStoneListData
			.Where(
				delegate(StoneSource t)
				{
				// Keeps stones for any pet (PetID 0) or for this pet that have a nonzero
				// AbilityLevelRatio, which hasStoneLevelUp divides by, and that change at the next
				// level.
				return (t.PetID == 0 || t.PetID == Pet.PetID) && t.AbilityLevelRatio != 0 && hasStoneLevelUp(t, nextLevel);
				})
			.OrderByDescending(
				delegate(StoneSource t)
				{
				return PetHelper.GetStoneFragmentNum(LocalCache.Gamer, t.StoneID) > 0;
				})
			.ToList()
			;
			
			
			gridStoneOuter.UpdateListItem(list);
			
			List<WikiGodStoneIcon> comList = gridStoneOuter.GetItemList<WikiGodStoneIcon>();
			comList.ForEach(delegate(WikiGodStoneIcon t){t.OnStoneClick = OnStoneClickHandler;});
			comList.ForEach(delegate(WikiGodStoneIcon t){t.OnStoneToolTips = onStoneToolTipHandler;});
			UnityHelper.SetGOActive(mStoneScroller, false);
			UnityHelper.SetGOActive(mStoneScroller, true);
			mStoneScroller.ResetPosition();
		}
		else
		{
			UnityHelper.SetGOActive(mStoneScroller, false);
		}
	}
	
	/// <summary>
	/// Turns the level into a step index and then checks that index's mapped value against the step
	/// boundaries. Example with FirstUpgradeLevel 10 and AbilityLevelRatio 5: level 17 gives 2 +
	/// floor(7 / 5) = 3. Key 3 is looked up, and the value it maps to passes only if it is a
	/// multiple of 10 when at most 10, or lands on a 5-step past 10.
	/// </summary>
	private bool hasStoneLevelUp(StoneSource stone, int nextLevel)
	{
		if(nextLevel <= stone.FirstUpgradeLevel)
		{
			nextLevel = 1 + Mathf.FloorToInt(nextLevel / stone.FirstUpgradeLevel);
		}
		else
		{
			nextLevel = 2 + Mathf.FloorToInt((nextLevel - stone.FirstUpgradeLevel) / stone.AbilityLevelRatio);
		}
		
		// With calculation source 1 present, the index is replaced by the value paired with that
		// key; a missing key yields the default pair's value.
		CalculationSource calculationSource = SourceCache<CalculationSource>.GetSource(1);
		if(calculationSource != null)
		{
			var _value = calculationSource.KeyValueList.FirstOrDefault(c => c.Key == nextLevel);
			nextLevel = _value.Value;
		}
		
		if(nextLevel <= stone.FirstUpgradeLevel)
		{
			return (nextLevel % stone.FirstUpgradeLevel == 0);
		}
		else
		{
			return (nextLevel - stone.FirstUpgradeLevel) % stone.AbilityLevelRatio == 0;
		}
	}
	
	private void OnUpgradeClick(GameObject go)
	{
		if(Pet.Level >= GlobalVar.MaxPetLevel)
		{
			UIManager.ShowTransMessage(this, "Msg_GodLevelMax");
			return;
		}
		
		if(!EnableFeed)
		{
			UIManager.ShowTransMessage(this, "Msg_NotEnoughFood", false);
			return;
		}
		
		// Feeds one level; the one-click handler sends the same request with petEnableMaxLevel
		// added.
		ClientHelper.SendRequest(this, GameRequestType.PetFeed, Pet.PetID);
	}
	private void OnKeyUpgradeClick(GameObject go)
	{
		if(Pet.Level >= GlobalVar.MaxPetLevel)
		{
			UIManager.ShowTransMessage(this, "Msg_GodLevelMax");
			return;
		}
		
		if(!EnableFeed)
		{
			UIManager.ShowTransMessage(this, "Msg_NotEnoughFood", false);
			return;
		}
		
		ClientHelper.SendRequest(this, GameRequestType.PetFeed, Pet.PetID, petEnableMaxLevel);
	}
	
	private WikiGodSkillDetailContent _stoneDetail;
	public WikiGodSkillDetailContent StoneDetailCtx
	{
		get
		{
			// The stone detail panel is created under this transform on first access and reused
			// afterwards.
			if (_stoneDetail == null)
			{
				_stoneDetail = UnityHelper.CreateContent<WikiGodSkillDetailContent>(this, "UI/Components/Wiki/WikiGodSkillDetailContent", transform);
			}
			return _stoneDetail;
		}
	}
	
	// show special stone detail
	private void OnStoneClickHandler(Stone_UI stoneui)
	{
		UnityHelper.SetGOActive(StoneDetailCtx, true);
		StoneDetailCtx.RefreshDisplay(stoneui);
	}
	
	private void onStoneToolTipHandler(GameObject go, Stone_UI stoneui, bool isToolTip)
	{
		if(stoneui == null || stoneui.StoneSource == null)
		{
			return;
		}
		
		if(isToolTip)
		{
			Tip.ShowStoneTipWhitNoIcon(stoneui.StoneSource, go, TipPosition.Crosswise, true);
		}
		else
		{
			Tip.Hide();
		}
	}
	
	private GodLevelAttrLabel _getAttLabel(int index)
	{
		// Attribute rows are fetched by index, passing listAttLabel together with the prefab path
		// and the grid as parent.
		GodLevelAttrLabel target = UnityHelper.CreateComponent<GodLevelAttrLabel>(
			listAttLabel, 
			index, 
			"UI/Components/God/GodLevelAttrLabel", 
			gridAttOuter.transform);
		
		return target;
	}
}
