/*
 * Lists the heroes that other players offer for hire, one tab per hire type, plus a tab for the
 * heroes the player has already hired. Changing tabs sets curType and switches between the two
 * lists. The lend list is always rebuilt from the locally cached hire tables, so server replies
 * arrive as notifier events that just redraw it. The Observer methods receive those events only
 * while the component is enabled and bound. Hire and detail clicks from list items come back
 * through handlers that are wired after each rebuild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class HireListContent : EffectAnimator
{
	 public UILabel txtTitle;

	 public GameObject objLendList;

	 public LoopGrid gridOuter;

	 public UIScrollView mScroller;

	 public CostValueButton btnConfirm;

	 public List<TabButtonBase> listTabs;

	 public GameObject objHiredList;

	 public LoopGrid gridHaveOuter;

	 public UIScrollView mHaveScroller;

	 public UILabel txtHaveNone;

	 private ShadowHireType curType;

	 private int hireRefreshTime;

	 private int listRefreshTime;

	 private HireConfirmPanel _confirmHire;

	 private HireHeroDetailContent _hireHeroDetail;

	 private void Start()
	{
		this.txtTitle.text = TranslationHelper.Translate("Msg_GY");
		UIEventListener.Get(this.btnConfirm.gameObject).onClick = new UIEventListener.VoidDelegate(this.onRefreshClick);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Binding registers the Observer-tagged methods below with the notifier, and OnDisable
		// unbinds them so a hidden panel stops redrawing.
		ClientNotifier.GetInstance().Bind<HireListContent>(this);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		ClientNotifier.GetInstance().Unbind<HireListContent>(this);
	}

	public void RenewData()
	{
		this.renewTabStatus();
		ClientHelper.SendRequest(this, GameRequestType.QueryMyShadowHero, new object[]
		{
			true
		});
		// curType is None on first open and after the hired tab was last chosen; in that case the
		// World tab is checked. Otherwise the lend list is redrawn from the cache at once, and the
		// query reply redraws it again through OnShadowHeroQuery.
		if (this.curType == ShadowHireType.None)
		{
			this.curType = ShadowHireType.World;
			this.listTabs.Find((TabButtonBase t) => t.Value == this.curType.ToInt()).Checked = true;
		}
		else
		{
			this.renewLendedList();
		}
	}

	private void renewLendedList()
	{
		// If no cached table exists for the current type, reset hides every item and leaves the
		// refresh button showing the same fixed cost.
		ShadowHeroHireTable shadowHeroHireTable = LocalCache.Gamer.ShadowHeroData.HireList.Find((ShadowHeroHireTable t) => t.Type == this.curType);
		if (shadowHeroHireTable == null)
		{
			this.reset();
			return;
		}
		int val = 2000;
		this.btnConfirm.RenewBtn(GameValueType.Money, val, 0);
		List<ShadowHeroHire> list = shadowHeroHireTable.HireList.ToList<ShadowHeroHire>();
		// ToList made a copy, so removing the currently hired hero (same owner and hero ID) keeps
		// it off the list without touching the cached table.
		ShadowHeroHire hireHero = LocalCache.Gamer.ShadowHeroData.HireHero;
		if (hireHero != null)
		{
			list.RemoveAll((ShadowHeroHire t) => t.GamerID == hireHero.GamerID && t.Hero.HeroID == hireHero.Hero.HeroID);
		}
		this.gridOuter.UpdateListItem<ShadowHeroHire>(list, null);
		List<HireListItem> itemList = this.gridOuter.GetItemList<HireListItem>();
		// Callbacks are set on the items returned after each update, so every visible item is
		// wired on every redraw.
		itemList.ForEach(delegate(HireListItem t)
		{
			t.OnHireAction = new Action<ShadowHeroHire>(this.onHireActionHandler);
		});
		itemList.ForEach(delegate(HireListItem t)
		{
			t.OnHireDetailAction = new Action<ShadowHeroHire>(this.onHireDetailActionHandler);
		});
		// Turning the scroller off and on and then resetting its position makes it start over for
		// the new contents.
		this.mScroller.gameObject.SetActive(false);
		this.mScroller.gameObject.SetActive(true);
		this.mScroller.ResetPosition();
		this.btnConfirm.SetButtonEnable(true, false);
	}

	private void renewHiredList()
	{
		List<ShadowHeroHire> mineHiredHeroList = ShadowHeroHelper.GetMineHiredHeroList();
		// An empty hired list hides the grid and shows the none label by setting its alpha.
		if (mineHiredHeroList.Count > 0)
		{
			UnityHelper.SetGOActive(this.gridHaveOuter, true);
			this.gridHaveOuter.UpdateListItem<ShadowHeroHire>(mineHiredHeroList, null);
			List<HireListItem> itemList = this.gridHaveOuter.GetItemList<HireListItem>();
			itemList.ForEach(delegate(HireListItem t)
			{
				t.OnHireDetailAction = new Action<ShadowHeroHire>(this.onHireDetailActionHandler);
			});
			this.mHaveScroller.gameObject.SetActive(false);
			this.mHaveScroller.gameObject.SetActive(true);
			this.mHaveScroller.ResetPosition();
			this.txtHaveNone.alpha = 0f;
		}
		else
		{
			UnityHelper.SetGOActive(this.gridHaveOuter, false);
			this.txtHaveNone.alpha = 1f;
		}
	}

	private void renewTabStatus()
	{
		// The tab with value 2 is locked while the social system is locked, and the tab with value
		// 3 is locked while the player has no guild.
		this.listTabs.Find((TabButtonBase t) => t.Value == 2).Locked = SystemLockHelper.IsSystemLock(SystemType.Social, false);
		this.listTabs.Find((TabButtonBase t) => t.Value == 3).Locked = !LocalCache.Gamer.GuildData.HasGuild;
	}

	private void reset()
	{
		UnityHelper.SetGOActive(this.btnConfirm, true);
		List<HireListItem> itemList = this.gridOuter.GetItemList<HireListItem>();
		for (int i = 0; i < itemList.Count; i++)
		{
			UnityHelper.SetGOActive(itemList[i], false);
		}
		int val = 2000;
		this.btnConfirm.RenewBtn(GameValueType.Money, val, 0);
	}

	private void onHireTimeRefresh()
	{
	}

	private void onListRefreshTime()
	{
	}

	public void OnTabChange(TabButtonBase tab)
	{
		// Uncheck events are ignored, so only the newly checked tab acts. Values below 4 are cast
		// straight to ShadowHireType. Values of 4 and above show the hired list and set curType to
		// None, which makes the next RenewData fall back to World.
		if (!tab.Checked)
		{
			return;
		}
		if (tab.Value < 4)
		{
			this.curType = (ShadowHireType)tab.Value;
			UnityHelper.SetGOActive(this.objLendList, true);
			UnityHelper.SetGOActive(this.objHiredList, false);
			this.renewLendedList();
		}
		else
		{
			this.curType = ShadowHireType.None;
			UnityHelper.SetGOActive(this.objLendList, false);
			UnityHelper.SetGOActive(this.objHiredList, true);
			this.renewHiredList();
		}
	}

	private void onHireActionHandler(ShadowHeroHire shadowHero)
	{
		if (shadowHero == null || shadowHero.Hero == null)
		{
			return;
		}
		// Hiring from the list keeps this panel open, and the redraw comes from the ShadowHeroHire
		// event.
		ClientHelper.SendRequest(this, GameRequestType.HireShadowHero, new object[]
		{
			this.curType.ToInt(),
			shadowHero.GamerID.ToString(),
			shadowHero.Hero.HeroID
		});
	}

	private void onHireDetailActionHandler(ShadowHeroHire shadowHero)
	{
		if (shadowHero == null || shadowHero.Hero == null)
		{
			return;
		}
		// The detail panel is given curType, which it sends back with its own hire request.
		UnityHelper.SetGOActive(this.HireHeroDetail, true);
		this.HireHeroDetail.RenewData(shadowHero, this.curType);
	}

	private void onRefreshClick(GameObject go)
	{
		ClientHelper.SendRequest(this, GameRequestType.RefreshHireHeroList, new object[]
		{
			this.curType.ToInt()
		});
		this.btnConfirm.BtnBase.SetDuration(1, false);
	}

	/// <summary>
	/// Each of these events redraws the lend list from the cache.
	/// </summary>
	[Observer(GameLogType.ShadowHeroHireTableRenew)]
	public void OnHireHeroRefresh(GameEvent evt)
	{
		this.renewLendedList();
	}

	[Observer(GameLogType.ShadowHeroHire)]
	public void OnShadowHeroHire(GameEvent evt)
	{
		this.renewLendedList();
		// The formation voice plays only when the event carries a hire entry with a hero.
		ShadowHeroHire obj = evt.GetObj<ShadowHeroHire>(0);
		if (obj != null && obj.Hero != null)
		{
			MobHelper.TriggerUniqueVoice(obj.Hero.Mob, VoiceTriggerType.Voice_SetToFormation, 100f, null, string.Empty, "Hero_Formation_Voice", null, false);
		}
	}

	[Observer(GameLogType.ShadowHeroQuery)]
	public void OnShadowHeroQuery(GameEvent evt)
	{
		this.renewLendedList();
	}

	 private HireConfirmPanel ConfirmHirePanel
	{
		get
		{
			if (this._confirmHire == null)
			{
				this._confirmHire = UnityHelper.CreateContent<HireConfirmPanel>(this, "UI/Components/Association/HireConfirmPanel", base.transform);
			}
			return this._confirmHire;
		}
	}

	 private HireHeroDetailContent HireHeroDetail
	{
		get
		{
			// Created on first use under this transform and cached in _hireHeroDetail after that.
			if (this._hireHeroDetail == null)
			{
				this._hireHeroDetail = UnityHelper.CreateContent<HireHeroDetailContent>(this, "UI/Components/Association/HireHeroDetailContent", base.transform);
			}
			return this._hireHeroDetail;
		}
	}
}
