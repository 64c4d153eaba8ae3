/*
 * A panel that lists a pet's stone configuration sets and slides in and out with an Animator. A
 * click on the set button or the dark backdrop toggles isDisplay and plays "In" or "Out".
 * RenewData stores curPetID and fills the pooled listSetItem. Observer methods re-run RenewData
 * when the current pet's configs change, and when a deposit event arrives after a pet has been
 * set. Start binds this panel to ClientNotifier and OnDestroy unbinds it.
 */
using Destiny.Game;
using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

public class GodSkillSetContent : MonoBehaviour
{
	public Animator mAnimator;
	public ButtonBase btnSet;
	public UISprite spBtn;
	public UISprite spBlack;
	public List<GodSkillSetItem> listSetItem = new List<GodSkillSetItem>();

	private int curPetID;
	/// <summary>
	/// Starts false, so the first click plays "In".
	/// </summary>
	private bool isDisplay;

	void Start()
	{
		ClientNotifier.GetInstance().Bind<GodSkillSetContent>(this);
		UIEventListener.Get(btnSet.gameObject).onClick = OnSetClick;
		UIEventListener.Get(spBlack.gameObject).onClick = OnSetClick;

		// Start applies the closed-state button look, then hides the whole panel while the config
		// system is locked.
		this.OnCloseFinished();
		UnityHelper.SetGOActive(this, !SystemLockHelper.IsSystemLock(SystemType.GodConfigSet, false));
	}

	void OnDisable()
	{
		// The animator is disabled whenever the panel is. RenewDisplay re-enables it before
		// playing.
		mAnimator.enabled = false;
	}

	void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind<GodSkillSetContent>(this);
	}

	void OnSetClick(GameObject go)
	{
		RenewDisplay();
	}

	public void OnOpenFinished()
	{
		spBtn.spriteName = "button_back";
		btnSet.Text = string.Empty;
	}

	public void OnCloseFinished()
	{
		spBtn.spriteName = "button_editor";
		btnSet.Text = TranslationHelper.Translate("Msg_PZ");
	}

	#region ExternalAPI
	/// <summary> 更新显示 </summary>
	public void RenewDisplay()
	{
		isDisplay = !isDisplay;
		mAnimator.enabled = true;
		mAnimator.Play(!isDisplay ? "Out" : "In");
	}

	/// <summary> 更新数据 </summary>
	public void RenewData(int petID)
	{
		var pet = PetHelper.GetPet(LocalCache.Gamer, petID);
		// For an unknown pet, curPetID and the items shown stay as they were.
		if (pet == null)
		{
			return;
		}

		curPetID = petID;

		var configList = PetUIHelper.RenewPetConfigList(pet.ConfigList, petID);
		renewDisplay(configList);
	}
	#endregion

	#region Methods

	void renewDisplay(List<PetStoneConfig_UI> configUIList)
	{
		// Spare items are hidden, and configs beyond the item count are not shown.
		var count = listSetItem.Count;
		for (int i = 0; i < count; i++)
		{
			var item = listSetItem.Get(i);
			if (configUIList.Count > i)
			{
				UnityHelper.SetGOActive(item, true);
				item.SetData(configUIList.Get(i));
			}
			else
			{
				UnityHelper.SetGOActive(item, false);
			}
		}
	}
	#endregion

	#region Observer
	/// <summary> 神格方案名称修改 </summary>
	[Observer(GameLogType.PetConfigChange)]
	public void OnPetConfigChange(GameEvent evt)
	{
		var petID = evt.GetInt(0);
		// Events for other pets are ignored so the displayed pet keeps its list.
		if (curPetID != petID)
		{
			return;
		}
		RenewData(petID);
	}

	/// <summary> 购买神格方案 </summary>
	[Observer(GameLogType.PetBuyStoneConfig)]
	public void OnPetBuyStoneConfig(GameEvent evt)
	{
		var petID = evt.GetInt(0);
		if (curPetID != petID)
		{
			return;
		}

		RenewData(petID);
	}

	/// <summary> 使用神格方案  </summary>
	[Observer(GameLogType.PetApplyStoneConfig)]
	public void OnPetApplyStoneConfig(GameEvent evt)
	{
		var petID = evt.GetInt(0);
		if (curPetID != petID)
		{
			return;
		}

		RenewData(petID);
	}

	/// <summary> 蓝钻获取 </summary>
	[Observer(GameLogType.DepositGain)]
	[Observer(GameLogType.DepositPay)]
	public void OnDepostiRenew(GameEvent evt)
	{
		// A curPetID of 0 means RenewData has never succeeded, so there is nothing to refresh.
		if (curPetID == 0)
		{
			return;
		}

		RenewData(curPetID);
	}
	#endregion
}
