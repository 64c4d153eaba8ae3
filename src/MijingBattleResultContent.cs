/*
 * Shows a Mijing battle result with the player's level and exp, the hero row, and a score bar that
 * has reward boxes along it. Start wires the buttons, binds to ClientNotifier, and runs
 * setLocalData. That call fills the level and heroes and places one ScoreBox per reward of the
 * current difficulty. Start then sends the exit request. The MiJingBattleResult event calls
 * SetFinishData with animation on, which fills the labels and passes the member's total score to
 * RenewScore. RenewScore either sets the bar and box states at once or starts the Update-driven
 * fill, which opens boxes as the bar passes them and shows the thumb when the fill stops.
 */
using UnityEngine;
using System.Collections.Generic;

using Destiny.Game;
using Destiny.Framework;
using Destiny.Mijing;

using System.Linq;
using System;

public class MijingBattleResultContent : MonoBehaviour
{
	public ProgressBar ExpBar;
	public UILabel LevelLabel;
	public UILabel TotalPointLabel;
	public UILabel TotalPointLabelThumb;
	public List<BattleResultHeroItem> Heroes;
	public UIGrid GridHero;
	public UILabel BossLabel;
	public UILabel BattleScoreLabel;
	public UILabel HighScoreLabel;

	/// <summary>
	/// Pixel length of the bar; the box at ratio 1 is placed at this x offset.
	/// </summary>
	public int BarWidth = 620;

	/// <summary>
	/// The boxes actually in use: the first min(reward count, BoxList count) entries of BoxList, in
	/// ascending reward score order.
	/// </summary>
	private List<ScoreBox> usingBoxList = new List<ScoreBox>();
	private List<ItemIcon> list_rewardItem = new List<ItemIcon>();
	public List<ScoreBox> BoxList;
	public UIProgressBar ScoreBar;
	public int Score;

	public ButtonBase BtnStatistic;
	public ButtonBase BtnLeave;

	private MiJingSource mjSource;
	private List<MiJingReward> RewardList = new List<MiJingReward>();

	void Start()
	{
		UIEventListener.Get(this.BtnStatistic.gameObject).onClick = OnStatisticClick;
		UIEventListener.Get(this.BtnLeave.gameObject).onClick = OnLeaveClick;
		ClientNotifier.GetInstance().Bind(this);
		setLocalData();
		finishBattle();
	}

	void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

	private float anm_totalPer;
	/// <summary>
	/// The fill is added per frame, not per second, so a full bar takes 84 frames (1 / 0.012
	/// rounded up), and its speed depends on frame rate.
	/// </summary>
	private float anm_framePer = 0.012f;
	private bool anm_isAnimating;

	void Update()
	{
		if(anm_isAnimating)
		{
			// With a target of 0.5 the bar reaches 0.504 after 42 frames, is clamped back to 0.5,
			// and the animation stops.
			ScoreBar.value += anm_framePer;
			if(ScoreBar.value >= anm_totalPer)
			{
				ScoreBar.value = anm_totalPer;
				anm_isAnimating = false;
				showThumb();
			}
			for(int i = 0,max = usingBoxList.Count;i < max;i++)
			{
				var item = usingBoxList[i];
				// Boxes open as the moving bar passes their Ratio, so they pop in order during the
				// fill.
				if(!item.IsOpen && item.Ratio <= ScoreBar.value)
				{
					item.Open();
				}
			}
		}
	}

	public void SetFinishData(MiJingBattleResult result,bool playAnm = false)
	{
		BattleScoreLabel.text = result.GainScore.ToString();
		if(HighScoreLabel != null)
		{
			HighScoreLabel.text = result.RemainScore.ToString();
		}
		if(BossLabel != null)
		{
			var config = MijingHelper.GetEventConfig(mjSource,result.MonsterTag);
			// The boss text is shown only when an event config exists for the result's MonsterTag
			// and its ListData flag at index 1 is true.
			var has_boss_tip = config != null && config.ListData.GetBool(1);
			if(has_boss_tip)
			{
				BossLabel.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_TZSL") + "“{0}”",config.Name);
			}
			else
			{
				BossLabel.text = string.Empty;
			}
		}

		var mj = MijingCache.Instance.MijingInfo;
		var me = MijingHelper.GetMember(mj,LocalCache.Gamer.GamerID);
		var totalScore = me != null ? me.Score : 0;
		TotalPointLabel.text = totalScore.ToString();
		RenewScore(totalScore,playAnm);
	}
	[Observer (GameLogType.MiJingBattleResult)]
	public void OnBattleFinish(GameEvent evt)
	{
		var result = evt.GetObj<MiJingBattleResult>(0);
		SetFinishData(result,true);
	}
	
	private void setLocalData()
	{
		LevelLabel.text = LocalCache.Gamer.Level.ToString();
		
		var nextLevelcp = new LevelExpData(LocalCache.Gamer.Level,ExpType.Gamer,LocalCache.Gamer.Exp,0);
		
		// A negative LevelExp is treated as the top level, shown as "Max" with a full bar.
		// Otherwise, for example, 300/1000 fills 0.3.
		if(nextLevelcp.LevelExp < 0)
		{
			ExpBar.SetText("Max",1);
		}
		else{
			float lv_per = (nextLevelcp.LevelExp*1f)/nextLevelcp.LevelExpMax;
			ExpBar.SetText(nextLevelcp.LevelExp + "/" + nextLevelcp.LevelExpMax,lv_per);
		}
		var heroDict = BattleCache.GetInstance().MyGroup != 1 ? BattleCache.GetInstance().BattleEnemyDict : BattleCache.GetInstance().BattleHeroDict;
		var heroList = heroDict.Values.ToList();
		int i,max;
		for(i = 0,max= heroList.Count;i<max;++i)
		{
			BattleHeroDataModel battleHero = heroList.ToList()[i];
			var hero1 = HeroHelper.ChangeBattleHeroToHero(battleHero.HeroInfo,LocalCache.Gamer.Level);
			var heroUI = new Hero_UI(hero1,HeroUIType.Normal);
			// The Heroes list is indexed directly, so it must hold at least as many slots as there
			// are battle heroes, or List indexing throws. Extra slots are not hidden here.
			this.Heroes[i].gameObject.SetActive(true);
			Heroes[i].heroContent.SetData(heroUI);
			
			// The level is parsed back from the label set above, and the hero count is passed as
			// the second argument.
			Heroes[i].ShowLevelUp(int.Parse(this.LevelLabel.text),max,0);
		}
		GridHero.Reposition();

		var mj = MijingCache.Instance.MijingInfo;
		// Without Mijing info no boxes are placed, mjSource stays unset and RewardList stays
		// empty.
		if(mj == null) return ;
		var source = mj.Data;
		mjSource = source;

		// Only rewards for the current difficulty are kept, sorted by score ascending, so each
		// box's threshold is at least the previous box's.
		RewardList = source.RewardList.Where(d => d.DifficultLevel == mj.Difficulty).OrderBy(d=> d.Score).ToList();
		usingBoxList = new List<ScoreBox>();
		var total = RewardList.Count;
		var dis = Mathf.Min(total,BoxList.Count);
		for (i = 0; i < total; i++)
		{
			if(i >= BoxList.Count) break;
			var reward = RewardList[i];
			var scoreBox = BoxList[i];
			usingBoxList.Add(scoreBox);
			NGUITools.SetActive(scoreBox.gameObject,true);
			scoreBox.SetData(reward);
			// Boxes are spaced evenly, whatever their scores. With 4 rewards and 5 boxes, dis is
			// 4, the ratios are 0.25, 0.5, 0.75 and 1, and the x offsets are 155, 310, 465 and
			// 620.
			var ratio = ((i+1)*1f/dis);
			float off = ratio * BarWidth;
			scoreBox.Ratio = ratio;
			scoreBox.transform.localPosition = new Vector3(off,1,1);
		}
	}


	private void RenewScore(int totalScore,bool playAnm)
	{
		TotalPointLabelThumb.text = totalScore.ToString();
		float barValue = GetProgressValue(RewardList,totalScore,BarWidth);

		// Without animation the bar and every box are set immediately: boxes whose Score is at or
		// below the total open, and the rest close.
		if(!playAnm)
		{
			ScoreBar.value = barValue;
			showThumb();
			for(int i = 0,max = usingBoxList.Count; i < max;++i)
			{
				var item = usingBoxList[i];
				if(item.Score <= totalScore)
				{
					item.Open();
				}
				else
				{
					item.Close();
				}
			}
		}
		else
		{
			// With animation the bar restarts from 0 with the thumb hidden, and Update fills it to
			// barValue.
			ScoreBar.value = 0;
			hideThumb();
			anm_totalPer = barValue;
			anm_isAnimating = true;
		}
	}

	/// <summary>
	/// Each box owns an equal share, 1/len, of the bar, matching the even box spacing. Every
	/// reached threshold adds a full share, and the first unreached one adds the linear part
	/// between the previous threshold and its own. With thresholds 100, 300, 600 and 1000 and a
	/// score of 400, the result is 0.25 + 0.25 + 100 * 0.25 / 300 ≈ 0.583. With no boxes the loop
	/// does not run and the result is 0.
	/// </summary>
	private float GetProgressValue(List<MiJingReward> rewardList,int score,int width)
	{
		int a = 0;
		int len = usingBoxList.Count;
		float basePer = 0;
		float itemPer = 1f / len;
		for(;a<len;a++)
		{
			var item = usingBoxList[a];
			int targetScore = item.Score;
			
			if(score >= targetScore)
			{
				basePer += itemPer;
			}
			else
			{
				int min = (a == 0) ? 0 : usingBoxList[a-1].Score;
				
				int now = score - min;
				int base1 = targetScore - min;
				
				basePer += ((now*1f) * itemPer / base1);
				
				break;
			}
		}
		return basePer;
	}

	void finishBattle(bool testMode = false)
	{
		if(testMode) return;
		GameControl.Instance.ExitGameRequest();
	}

	void OnStatisticClick(GameObject go)
	{
		UIContainer.Instance.StatisticMain.Show(gameObject);
	}

	void OnLeaveClick(GameObject go)
	{
		if(MijingCache.Instance.NeedLeave)
		{
			MijingCache.Instance.Exit();
		}
		else
		{
			 GameControl.Instance.ExitGame();
		}
	}

	private void hideThumb()
	{
		// The visible sprite is the first child of the bar's thumb. Hiding it is immediate, while
		// showThumb fades it back to alpha 1 over one second.
		UISprite thumb = ScoreBar.thumb.GetChild(0).GetComponent<UISprite>();
		thumb.alpha = 0;
	}

	private void showThumb()
	{
		UISprite thumb = ScoreBar.thumb.GetChild(0).GetComponent<UISprite>();
		TweenAlpha.Begin(thumb.gameObject,1f,1);
	}
}
