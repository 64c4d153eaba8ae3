/*
 * Shows one role slot where the player lends a hero for others to hire. RoleType fixes which role
 * the slot serves. RenewData chooses between the lent state, which shows the lent hero and its
 * hire-count markers, and the empty state, where the player picks a hero from the allowed list and
 * presses lend. The selection lives in curItem: item clicks set or clear it and toggle the lend
 * button, and onLendClick sends the request and clears it. The list items come from _getHeroItem,
 * which ReShow calls for each index it needs.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class LendHeroBoard : MonoBehaviour
{
	 public UISprite spType;

	 public Transform transOuter;

	 public UILabel txtRole;

	 public UILabel txtNoneTips;

	 public GameObject btnLend;

	 public UILabel lblLendedTips;

	 public UILabel lblSelectLend;

	 public UIScrollView mScroller;

	 public UIGrid gridHeroOuter;

	 public GameObject rewardCtx;

	 public List<UISprite> listRewardSP;

	 public BasicRoleType RoleType;

	 private ShadowHero myShadowHero;

	 private HireHeroContentItem curItem;

	 private HeroContentItem _heroitem;

	 public List<HireHeroContentItem> listHeroItems = new List<HireHeroContentItem>();

	 private void Start()
	{
		UIEventListener.Get(this.btnLend.gameObject).onClick = new UIEventListener.VoidDelegate(this.onLendClick);
	}

	public void RenewData(ShadowHero shadowHero)
	{
		this.myShadowHero = shadowHero;
		if (shadowHero == null)
		{
			this.setNoLend();
		}
		else
		{
			this.setLended();
		}
	}

	private void setLended()
	{
		UnityHelper.SetGOActive(this.LendedHeroItem, true);
		this.LendedHeroItem.SetData(this.myShadowHero.Hero.ToUIData() as Hero_UI);
		this.lblSelectLend.alpha = 0f;
		this.lblLendedTips.alpha = 1f;
		UnityHelper.SetGOActive(this.btnLend, false);
		UnityHelper.SetGOActive(this.rewardCtx, true);
		// Both states look up the allowed basic role for RoleType. The role caption uses one
		// translated prefix for Attack and another for every other type.
		BasicRoleSource source = SourceCache<BasicRoleSource>.GetSource(ShadowHeroHelper.GetAllowBasicRoleID(LocalCache.Gamer.AllowHireBasicRoleList, this.RoleType));
		if (source != null)
		{
			this.txtNoneTips.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_SWYYRHYG") + "{0}", source.Name);
			this.txtRole.text = ((this.RoleType != BasicRoleType.Attack) ? (string.Empty + TranslationHelper.Translate("Msg_FSW") + ":") : (string.Empty + TranslationHelper.Translate("Msg_JGW") + ":")) + source.Name;
			UIHelper.SetIcon(this.spType, source.Icon, "HT_1", 0, 0);
		}
		for (int i = 0; i < this.listRewardSP.Count; i++)
		{
			UISprite uisprite = this.listRewardSP[i];
			// The first HireTimes markers are white and the rest black, all at 0.4 alpha. For
			// example, HireTimes 2 with three markers gives white, white, black.
			uisprite.color = ((i >= this.myShadowHero.HireTimes) ? Color.black : Color.white);
			uisprite.alpha = 0.4f;
		}
		List<LendHero_UI> allowLendHeroList = ShadowHeroHelper.GetAllowLendHeroList(this.RoleType);
		// The hero list is still filled while a hero is lent, and the none tip shows only when no
		// hero qualifies.
		this.txtNoneTips.alpha = (allowLendHeroList.Count == 0) ? 1 : 0;
		UnityHelper.ReShow<HireHeroContentItem, LendHero_UI>(this.listHeroItems, allowLendHeroList, new Func<int, HireHeroContentItem>(this._getHeroItem), null);
		this.gridHeroOuter.Reposition();
		this.mScroller.gameObject.SetActive(false);
		this.mScroller.gameObject.SetActive(true);
	}

	private void setNoLend()
	{
		this.lblSelectLend.alpha = 1f;
		this.lblLendedTips.alpha = 0f;
		UnityHelper.SetGOActive(this.btnLend, true);
		UnityHelper.SetGOActive(this.LendedHeroItem, false);
		UnityHelper.SetGOActive(this.rewardCtx, false);
		BasicRoleSource source = SourceCache<BasicRoleSource>.GetSource(ShadowHeroHelper.GetAllowBasicRoleID(LocalCache.Gamer.AllowHireBasicRoleList, this.RoleType));
		if (source != null)
		{
			this.txtNoneTips.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_SWYYRHYG") + "{0}", source.Name);
			this.txtRole.text = ((this.RoleType != BasicRoleType.Attack) ? (string.Empty + TranslationHelper.Translate("Msg_FSW") + ":") : (string.Empty + TranslationHelper.Translate("Msg_JGW") + ":")) + source.Name;
			UIHelper.SetIcon(this.spType, source.Icon, "HT_1", 0, 0);
		}
		List<LendHero_UI> allowLendHeroList = ShadowHeroHelper.GetAllowLendHeroList(this.RoleType);
		// The lend button starts disabled in both branches and is enabled only once
		// onItemClickHandler selects a hero.
		if (allowLendHeroList.Count == 0)
		{
			this.txtNoneTips.alpha = 1f;
			UIHelper.SetButtonEnable(this.btnLend, false, false);
		}
		else
		{
			this.txtNoneTips.alpha = 0f;
			UIHelper.SetButtonEnable(this.btnLend, false, false);
			UnityHelper.ReShow<HireHeroContentItem, LendHero_UI>(this.listHeroItems, allowLendHeroList, new Func<int, HireHeroContentItem>(this._getHeroItem), null);
			this.gridHeroOuter.Reposition();
			this.mScroller.gameObject.SetActive(false);
			this.mScroller.gameObject.SetActive(true);
		}
	}

	private void onLendClick(GameObject go)
	{
		if (this.curItem != null)
		{
			// The request carries the role type and the chosen hero ID, and the selection is
			// cleared right away rather than after a reply.
			ClientHelper.SendRequest(this, GameRequestType.SetMyShadowHero, new object[]
			{
				this.RoleType.ToInt(),
				this.curItem.HeroID
			});
			this.curItem.heroItem.IsSelected = false;
			this.curItem = null;
		}
	}

	private void onItemClickHandler(HireHeroContentItem item)
	{
		// Clicking the selected hero again deselects it and disables lending, while clicking
		// another hero moves the highlight to it and enables lending.
		if (this.curItem != null)
		{
			this.curItem.heroItem.IsSelected = false;
			if (this.curItem.HeroID == item.HeroID)
			{
				this.curItem = null;
				UIHelper.SetButtonEnable(this.btnLend, false, false);
				return;
			}
		}
		this.curItem = item;
		this.curItem.heroItem.IsSelected = true;
		UIHelper.SetButtonEnable(this.btnLend, true, false);
	}

	private HireHeroContentItem _getHeroItem(int index)
	{
		// Builds the item for this index under the grid, resets its local position and rotation,
		// and routes its clicks to onItemClickHandler.
		HireHeroContentItem hireHeroContentItem = UnityHelper.CreateComponent<HireHeroContentItem>(this.listHeroItems, index, "UI/Components/Association/HireHeroContentItem", this.gridHeroOuter.transform);
		hireHeroContentItem.transform.localPosition = Vector3.zero;
		hireHeroContentItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
		hireHeroContentItem.OnClickAction = new Action<HireHeroContentItem>(this.onItemClickHandler);
		return hireHeroContentItem;
	}

	 private HeroContentItem LendedHeroItem
	{
		get
		{
			// Created on first use under transOuter and cached in _heroitem after that.
			if (this._heroitem == null)
			{
				this._heroitem = UnityHelper.CreateContent<HeroContentItem>(this, "UI/Components/Hero/HeroContentItem", this.transOuter);
			}
			return this._heroitem;
		}
	}
}
