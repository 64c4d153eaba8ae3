/*
 * Popup for a newly gained god stone. SetData stores the fragment, shows its icon at Artifact
 * rarity with its name, level-one description and type line, then opens itself. The close
 * background is enabled by a timer after each enable. On destroy, if this stone is the one queued
 * for auto-equip in LocalCache, a message names it and the queue is cleared.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GainNewGodSkillContent : EffectAnimator
{
	public GodSkillItem stoneItem;
	public UILabel txtStoneName;
	public UILabel txtStoneDesc;
	public UILabel txtType;
	public ButtonClose BgClose;

	StoneFragment mStone;

	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(this);
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		// Each enable schedules its own timeout of 2 before the background close becomes usable.
		TimerManager.AddTimeOutDo(2, () =>
		{
			BgClose.IsEnable = true;
		});
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	void OnDestroy()
	{
		if (mStone != null)
		{
			if (mStone.StoneID == LocalCache.AutoEquipPetStoneID)
			{
				StoneSource ss = SourceCache<StoneSource>.GetSource(mStone.StoneID);
				UIManager.ShowMessage(this,
					string.Format(TranslationHelper.Translate("Msg_TMYJZDZB"),
						UIHelper.GetLoumaNumber((int)ss.GearType),
						ss.Name)
				);
				// Resetting to 0 keeps the auto-equip message from showing again for a later
				// popup.
				LocalCache.AutoEquipPetStoneID = 0;
			}
		}
	}

	public void SetData(StoneFragment stone)
	{
		mStone = stone;
		stoneItem.SetIcon(stone.Data, Rarity.Artifact);

		txtStoneName.text = stone.Data.Name;
		txtStoneDesc.text = UIHelper.GetAbilityDescription(stone.Data.Description, 1);
		txtType.text = getStoneType(stone.Data);

		Open();
	}

	string getStoneType(StoneSource data)
	{
		string stoneType = string.Empty;

		if (data.Type == StoneType.Special && data.PetData != null)
		{
			// Only Special stones that carry pet data get the pet-title prefix.
			stoneType = data.PetData.PetTitle + string.Empty + TranslationHelper.Translate("Msg_ZSnn") + string.Empty;
		}

		// A gear type outside One to Three adds no numeral, leaving only the prefix or an empty
		// string.
		switch (data.GearType)
		{
			case StoneGearType.One:
				stoneType += "Ⅰ"+ TranslationHelper.Translate("Msg_XTM") + string.Empty;
				break;
			case StoneGearType.Two:
				stoneType += "Ⅱ"+ TranslationHelper.Translate("Msg_XTM") + string.Empty;
				break;
			case StoneGearType.Three:
				stoneType += "Ⅲ"+ TranslationHelper.Translate("Msg_XTM") + string.Empty;
				break;
		}

		return stoneType;
	}
}
