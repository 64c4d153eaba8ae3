/*
 * Shows the end-of-battle screen for a Mijing run in one of two layouts: a guild layout with
 * damage and progress, or a multiplayer layout with scores. On Start it wires both buttons,
 * registers with ClientNotifier so the Observer-tagged handlers can receive result events, fills
 * the hero row from BattleCache without HP data, and sends the exit request. When a
 * MiJingGuildBattleResult or MiJingBattleResult event arrives, the matching SetFinishData overload
 * toggles the panels, fills the labels and reruns setLocalData with the result's HP list. An
 * expiry exception event exits the game directly, and OnDestroy unbinds from the notifier.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

using Destiny.Game;
using Destiny.Framework;
using Destiny.Mijing;

public class GuildMijingResultFinish : MonoBehaviour
{
	public List<BattleResultHeroItem> Heroes;
	public UIGrid GridHero;
	public GameObject goMultiInfo;
	public UILabel txtBattleScoreLabel;
	public GameObject goNewRecord;
	public UILabel txtRemainScore;
	
	public GameObject goGuildInfo;
	public UILabel txtHarm;
	public UILabel txtSpendTime;
	public UIGrid gridDetail;
	public UILabel txtHeroDieNum;
	public UILabel txtProgressType;
	public UILabel txtProgress;
	public UILabel txtRemainTime;
	public UILabel txtNowScore;
	public ButtonBase BtnStatistic;
	public ButtonBase BtnLeave;

	void Start()
	{
		UIEventListener.Get(this.BtnStatistic.gameObject).onClick = OnStatisticClick;
		UIEventListener.Get(this.BtnLeave.gameObject).onClick = OnLeaveClick;
		// Bind comes before finishBattle, so the Observer-tagged handlers are registered by the
		// time the exit request goes out.
		ClientNotifier.GetInstance().Bind(this);
		setLocalData();
		finishBattle();
	}

	void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	public void SetFinishData(MiJingGuildBattleResult result)
	{
		goGuildInfo.SetActive(true);
		goMultiInfo.SetActive(false);
		txtNowScore.transform.parent.gameObject.SetActive(false);
		
		txtHarm.text = TranslationHelper.Translate("Msg_SHZ") + "：" + result.MyDamage;
		txtSpendTime.text = TimeHelper.GetRemainTimeStr3(result.UseTime);
		
		txtProgressType.text = TranslationHelper.Translate("Msg_MJJD") + "：";
		// Percentage is a fraction. It is scaled to a percent, capped at 100 and given one
		// decimal: 0.4567 shows "45.7%" and 1.2 shows "100.0%".
		txtProgress.text = Mathf.Min(100,(float)result.Percentage*100).ToString("f1") + "%";
		txtRemainTime.text = TimeHelper.GetRemainTimeStr3(result.MiJingRemainTime);
		
		setLocalData(result.MyHeroList);
		gridDetail.Reposition();
	}

	public void SetFinishData(MiJingBattleResult result)
	{
		var mj = MijingCache.Instance.MijingInfo;
		// Without cached Mijing info nothing is updated, and the panels keep whatever state they
		// already had.
		if(mj == null) return ;

		goGuildInfo.SetActive(false);
		goMultiInfo.SetActive(true);
		txtNowScore.transform.parent.gameObject.SetActive(true);
		goNewRecord.SetActive(false);
		
		txtBattleScoreLabel.text = result.GainScore.ToString();
		// The remaining-score label is optional in this layout, so it is only filled when
		// assigned.
		if(txtRemainScore != null)
		txtRemainScore.text = TranslationHelper.Translate("Msg_FJSYJF") + "：" + result.RemainScore.ToString();
		
		var me = MijingHelper.GetMember(mj,LocalCache.Gamer.GamerID);
		
		// If the local gamer is not among the Mijing members, the total shows 0.
		var totalScore = me != null ? me.Score : 0;
			
		txtNowScore.text = totalScore.ToString();
		txtProgressType.text = TranslationHelper.Translate("Msg_KCTSSJ") + "：";
		// A DeadTime of zero or less shows a plain "0". Otherwise the time string is wrapped in
		// NGUI color tags, [FF0000] to turn it red and [-] to end the color.
		txtProgress.text = result.DeadTime <=0 ? "0" : string.Concat("[FF0000]",TimeHelper.GetRemainTimeStr3(result.DeadTime),"[-]");
		txtRemainTime.text = TimeHelper.GetRemainTimeStr3(result.MiJingRemainTime);
		
		setLocalData(result.MyHeroList);
		gridDetail.Reposition();
	}

	[Observer(GameLogType.MiJingGuildBattleResult)]
	public void OnGuildBattleFinish(GameEvent evt)
	{
		var result = evt.GetObj<MiJingGuildBattleResult>(0);
		SetFinishData(result);
	}

	[Observer(GameLogType.MiJingBattleResult)]
	public void OnBattleFinish(GameEvent evt)
	{
		var result = evt.GetObj<MiJingBattleResult>(0);
		SetFinishData(result);
	}

	[Observer(GameLogType.MiJingException)]
	public void OnMiJingHasExpiredWhenFinishBattle(GameEvent e)
	{
		var type = e.GetObj<GameExceptionType>(0);
		// Any other exception type is ignored here.
		if(type == GameExceptionType.MiJingHasExpiredWhenFinishBattle)
		{
			GameControl.Instance.ExitGame();
		}
	}

	/// <summary>
	/// Matches HP entries to hero slots by position rather than by id. At the first slot with no
	/// matching entry, that slot is hidden and the loop stops. Null entries hide their slot. A hero
	/// counts as dead only when its slot has a progress bar and HPValue is 0 or less.
	/// </summary>
	private void SetHerosHP(List<HPData> hpList)
	{
		if(hpList == null) return ;
		int dieNum = 0;
		for(int i = 0,count =Heroes.Count;i < count;i++)
		{
			var heroItem = Heroes.Get(i);
			if(hpList.Count <= i)
			{
				 heroItem.gameObject.SetActive(false);
				 break;
			}
			var hp = hpList.Get(i);
			if(hp == null)
			{
				heroItem.gameObject.SetActive(false);
				continue;
			}
			var exp = heroItem.goExp.GetComponentInChildren<UIProgressBar>();
					
			if(exp != null)
			{
				if (hp.HPValue <= 0)
				{
					dieNum++;
				}
				exp.value = (float)hp.HPValue;
			}
			
			heroItem.gameObject.SetActive(true);
		}
		txtHeroDieNum.text = dieNum.ToString();
	}

	/// <summary>
	/// Fills one Heroes slot per battle hero, in dictionary order, and hides the slots left over.
	/// HP is looked up by SourceID equal to the hero's MobID. When hpList is null, as on the call
	/// from Start, no bar or death state is touched and the die count shows "0". A hero without a
	/// matching HP entry keeps its previous bar and death state.
	/// </summary>
	private void setLocalData(List<HPData> hpList = null)
	{
		int HeroDieNum = 0;
		// MyGroup 1 shows BattleHeroDict; any other value shows BattleEnemyDict.
		var heroDict = BattleCache.GetInstance().MyGroup != 1 ? BattleCache.GetInstance().BattleEnemyDict : BattleCache.GetInstance().BattleHeroDict;
		var heroList = heroDict.Values.ToList();
		int i = 0;
		int heroCount =heroList.Count;
		for(;i< heroCount;++i)
		{
			var item = Heroes.Get(i);
			BattleHeroDataModel battleHero = heroList.ToList()[i];
			var hero1 = HeroHelper.ChangeBattleHeroToHero(battleHero.HeroInfo,LocalCache.Gamer.Level);
			var heroUI = new Hero_UI(hero1,HeroUIType.Normal);
			if(hpList != null)
			{
				var exp = item.goExp.GetComponentInChildren<UIProgressBar>();
				var hp = hpList.Find(t => t.SourceID == battleHero.MobID);
				if(exp != null && hp != null)
				{
					if(hp.HPValue <= 0)
					{
						item.SetDie(true);
						HeroDieNum += 1;
					}
					else
					{
						item.SetDie(false);
					}
					exp.value = (float)hp.HPValue;
				}
			}
			UnityHelper.SetGOActive(item,true);
			item.heroContent.SetData(heroUI);
		}
		// Leftover slots are hidden. For example, 3 heroes and 5 slots hide slots 3 and 4.
		if(i < Heroes.Count)
		{
			for(;i<Heroes.Count; ++i)
			{
				UnityHelper.SetGOActive(Heroes.Get(i),false);
			}
		}
		GridHero.Reposition();
		// A nonzero die count is wrapped in red NGUI color tags.
		txtHeroDieNum.text = (HeroDieNum <= 0) ? "0" : "[FF0000]" + HeroDieNum + "[-]";
	}

	void finishBattle(bool testMode = false)
	{
		// Start calls this with the default false, so the exit request is always sent from there.
		if(testMode) return;
		GameControl.Instance.ExitGameRequest();
	}

	void OnStatisticClick(GameObject go)
	{
		UIContainer.Instance.StatisticMain.Show(gameObject);
	}

	void OnLeaveClick(GameObject go)
	{
		// When the cache says to leave, the exit goes through MijingCache; otherwise the game
		// exits through GameControl.
		if(MijingCache.Instance.NeedLeave)
		{
			MijingCache.Instance.Exit();
		}
		else
		{
			 GameControl.Instance.ExitGame();
		}
	}
}
