/*
 * Shows the pet reset panel with a cooldown countdown, and sends a ResetPet request once the cost
 * is confirmed. Init stores the pet, fills the level, icons and experience figure, sets the
 * countdown target and adds a one-second timer task. The task removes itself once the target
 * passes, and OnDisable also removes it. While enabled the component is bound to ClientNotifier,
 * so the PetReset observer re-runs Init with the pet carried by the event.
 */
using System;
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class GodLevelResetContent : EffectAnimator
{
	public UILabel txtTitle;
	public UISprite spGodItemTop;
	public UILabel txtGodTopLevel;
	public UISprite spGodItemBottom;
	public UILabel txtGodBottomLevel;
	public UILabel txtFetishNum;
	public UILabel txtTip1;
	public UILabel txtTip2;
	public UILabel txtDeltaTime;
	public CostValueButton BtnSure;
	
	private Pet Pet;
	/// <summary>
	/// Moment the reset becomes available; SetDeltaTimeTxt compares it with TimeHelper.Now on each
	/// tick.
	/// </summary>
	private DateTime targetTime;
	
	private void Start()
	{
		txtTitle.text = TranslationHelper.Translate("GainGod") + TranslationHelper.Translate("Msg_DJ") + TranslationHelper.Translate("Msg_TSCZ");
		txtTip1.text = string.Format(TranslationHelper.Translate("Msg_TSCZFH"), GlobalVar.PetResetReturnRatio);
		txtTip2.text = TranslationHelper.Translate("Msg_TSCZTIP");
		txtGodBottomLevel.text = "Lv." + 1;
		
		UIEventListener.Get(BtnSure.gameObject).onClick = OnBtnSureClick;
		BtnSure.Text = TranslationHelper.Translate("Msg_TSCZ");
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		ClientNotifier.GetInstance().Bind<GodLevelResetContent>(this);
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		TimerManager.RemoveTask(SetDeltaTimeTxt);
		ClientNotifier.GetInstance().Unbind<GodLevelResetContent>(this);
	}
	
	public void Init(Pet pet)
	{
		Pet = pet;
		
		txtGodTopLevel.text = "Lv." + pet.Level;
		
		UIHelper.SetIcon(spGodItemTop, "god_banner_" + pet.Data.Icon, "god_banner_01");
		UIHelper.SetIcon(spGodItemBottom, "god_banner_" + pet.Data.Icon, "god_banner_01");
		
		
		txtFetishNum.text = Calculation.Instance().GetLevelExp(Pet.Level, ExpType.Pet, 0) + string.Empty;
		
		// A NoLimitResetPet buff value of zero or more sets the target to now, so the first
		// SetDeltaTimeTxt call enables the button and stops the timer.
		bool immediately = ThemeActivityHelper.GetBuffValue(LocalCache.Gamer, DailyActivityBuffType.NoLimitResetPet) >= 0;
		
		BtnSure.RenewBtn(GameValueType.RMB, GlobalVar.PetResetCost);
		targetTime = immediately ? TimeHelper.Now : pet.NextResetTime;
		SetDeltaTimeTxt();
		
		TimerManager.AddTask(1, SetDeltaTimeTxt);
	}
	
	private void SetDeltaTimeTxt()
	{
		TimeSpan timeSpan = targetTime - TimeHelper.Now;
		// Until the target passes, the button is disabled and the remaining whole seconds are
		// shown.
		if (targetTime > TimeHelper.Now)
		{
			UnityHelper.SetGOActive(txtDeltaTime, true);
			BtnSure.SetButtonEnable(false, true);
			txtDeltaTime.text = TimeHelper.GetTimeText((int)timeSpan.TotalSeconds) + TranslationHelper.Translate("Msg_HKCZ");
		}
		else
		{
			TimerManager.RemoveTask(SetDeltaTimeTxt);
			UnityHelper.SetGOActive(txtDeltaTime, false);
			BtnSure.SetButtonEnable(true, true);
		}
	}
	
	private void OnBtnSureClick(GameObject go)
	{
		Confirm.Show(TranslationHelper.Translate("Msg_TSCZTS"), TranslationHelper.Translate("Msg_TSCZTSTIPS"), GameValueType.RMB
									 , GlobalVar.PetResetCost, delegate
		{
			ClientHelper.SendRequest(this, GameRequestType.ResetPet, Pet.PetID);
		});
	}
	
	[Observer(GameLogType.PetReset)]
	public void OnPetReset(GameEvent evt)
	{
		Pet TargetPet = evt.GetObj<Pet>(0);
		int itemID = evt.GetObj<int>(1);
		Init(TargetPet);
	}
}
