/*
 * Shows the energy tip: how many energy purchases remain today, countdowns to the next energy
 * point and to full energy, and the restore interval. Start binds the panel to ClientNotifier so
 * the observer method re-runs RenewData on each energy restore event. When energy is below the
 * maximum, RenewData starts two per-second TimerManager tasks that redraw the countdown labels and
 * step down the second counters they share. OnDestroy removes both tasks and unbinds.
 */
using System;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;



public class TipPanel_Energy : MonoBehaviour
{
	public UILabel txtValue1;

	public UILabel txtValue2;

	public UILabel txtValue3;

	public UILabel txtValue4;

	private int nextRestoreSec;

	private int fullRestoreSec;

	private void Start()
	{
		ClientNotifier.GetInstance().Bind<TipPanel_Energy>(this);
	}

	private void OnDestroy()
	{
		TimerManager.RemoveTask(refreshFullRestore);
		TimerManager.RemoveTask(refreshNextRestore);
		ClientNotifier.GetInstance().Unbind<TipPanel_Energy>(this);
	}

	[Observer(GameLogType.GamerEnergyRestore)]
	public void OnEnergyChange(GameEvent evt)
	{
		RenewData();
	}

	public void RenewData()
	{
		int energyMaxBuyTimes = Calculation.Instance().GetDailyBuyEnergyTimes(LocalCache.Gamer.VIPData.Level);
		// The remaining count is the VIP level's daily limit minus today's purchases, and it turns
		// red at zero or below.
		int num = energyMaxBuyTimes - LocalCache.Gamer.DailyBuyEnergyTimes;
		txtValue1.text = num + "/" + energyMaxBuyTimes;
		txtValue1.color = ((num <= 0) ? redColor : greenColor);
		int maxEnergy = GamerHelper.GetMaxEnergy(LocalCache.Gamer);
		// At full energy both countdown labels show the same text, and no timers are started.
		if (LocalCache.Gamer.Energy >= maxEnergy)
		{
			txtValue2.text = TranslationHelper.Translate("Msg_TLYM");
			txtValue3.text = TranslationHelper.Translate("Msg_TLYM");
		}
		else
		{
			nextRestoreSec = (int)TimeHelper.GetRemainTime(LocalCache.Gamer.NextEnergyRestoreTime);
			refreshNextRestore();
			TimerManager.AddTask(1, refreshNextRestore);
			DateTime fullEnergyRestoreTime = _getFullEnergyRestoreTime();
			fullRestoreSec = (int)TimeHelper.GetRemainTime(fullEnergyRestoreTime);
			refreshFullRestore();
			TimerManager.AddTask(1, refreshFullRestore);
		}
		txtValue4.text = GlobalVar.EnergyRestoreDuration + TranslationHelper.Translate("Msg_FZ");
	}

	private void refreshNextRestore()
	{
		// The value is shown before it changes; once it has gone below zero it restarts at one
		// full interval minus a second, e.g. 359 when EnergyRestoreDuration is 6.
		txtValue2.text = TimeHelper.GetRemainTimeStr3(nextRestoreSec);
		if (nextRestoreSec < 0)
		{
			nextRestoreSec = GlobalVar.EnergyRestoreDuration * 60 - 1;
		}
		else
		{
			nextRestoreSec--;
		}
	}

	private DateTime _getFullEnergyRestoreTime()
	{
		int maxEnergy = GamerHelper.GetMaxEnergy(LocalCache.Gamer);
		// num counts the next restore as already granted, so e.g. max 100 and energy 97 give num
		// 98, and full energy comes 2 intervals after NextEnergyRestoreTime.
		int num = LocalCache.Gamer.Energy + 1;
		if (num >= maxEnergy)
		{
			return LocalCache.Gamer.NextEnergyRestoreTime;
		}
		return LocalCache.Gamer.NextEnergyRestoreTime.AddMinutes((maxEnergy - num) * GlobalVar.EnergyRestoreDuration);
	}

	private void refreshFullRestore()
	{
		txtValue3.text = TimeHelper.GetRemainTimeStr3(fullRestoreSec);
		if (fullRestoreSec < 0)
		{
			// Unlike the next-restore timer, this one stops itself after showing a value below
			// zero.
			TimerManager.RemoveTask(refreshFullRestore);
		}
		else
		{
			fullRestoreSec--;
		}
	}

	private Color redColor
	{
		get
		{
			return UIHelper.CreateColor(this, 247, 29, 29, byte.MaxValue);
		}
	}

	private Color greenColor
	{
		get
		{
			return UIHelper.CreateColor(this, 162, 255, 0, byte.MaxValue);
		}
	}
}
