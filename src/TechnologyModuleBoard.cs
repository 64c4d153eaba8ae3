/*
 * Shows one technology production line as idle, running or finished, and drives its action button.
 * RenewData is the entry point: it shows the reward, calls renewTimeCost to set maxCDSec, then
 * branches on IsBusy and the remaining seconds. While the line runs, a one-second TimerManager
 * task calls onTimeRefresh, which redraws the progress and counts mLineCDSec down. Once the count
 * drops below zero, the task removes itself and RenewData runs again to switch to the collect
 * state. The button sends the reward request when the line is complete, or opens the time chooser
 * when the line is idle.
 */
using UnityEngine;
using System;
using Destiny.Game;

public class TechnologyModuleBoard : MonoBehaviour
{
	public	UISprite    	spProgress;					// 进度图（过程）

	public	UILabel     	txtTimePrefix;				// 提示时 
	public	UILabel     	txtTime;					// 倒计时
	public	UILabel     	txtTimeSuffix;				// 小时
	public	ItemIcon  		rewardItem;					// 奖励组件
	public	UILabel			txtRewardProgress;			// 产生模块的进度

	public	GameObject  	workEffectObj;              // 工作进行
	public	ButtonBase		btnProcess;					// 操作按钮

	public TechnologyProductLineType LineType;			// 分类
    
	public TechnologyProductLine	mProductLine;			// 研发数据
	private int						mLineCDSec;				// 研发时间
	/// <summary>
	/// Set by renewTimeCost only while the line is busy; onTimeRefresh divides by it to get the
	/// progress fill.
	/// </summary>
	private int						maxCDSec;				// 单次研发时间产生的总时间
	private TechnologyTimeChooseContent timeChooseContent;

    void Start()
    {
		rewardItem.ShowTip = true;
		rewardItem.NeedNum = true;

		UIEventListener.Get(btnProcess.gameObject).onClick = onProductClick;
    }

    void OnDestroy()
    {
		TimerManager.RemoveTask(onTimeRefresh);
    }

	public void RenewData(TechnologyProductLine lineData)
	{
		mProductLine = lineData;
		// renewTimeCost must run before onTimeRefresh below, because it sets the maxCDSec that the
		// progress fill divides by.
		renewCost();
		renewTimeCost();

		if(lineData == null)
			return;
		rewardItem.SetGameValue(new GameValue(GameValueType.TechModule,lineData.RewardValue));
		rewardItem.TxtNumber.text = lineData.RewardValue.ToString();
		UnityHelper.SetGOActive(workEffectObj,lineData.IsBusy);

		btnProcess.RefreshPoint();

		if(lineData.IsBusy)	// 正在研究
		{	
			mLineCDSec = (int)TimeHelper.GetRemainTime(lineData.CompleteTime);
			// A line that is busy but has no time left goes straight to the collect state and
			// starts no timer.
			if(mLineCDSec > 0)
			{
				onTimeRefresh();
				UnityHelper.SetGOActive(txtRewardProgress,true);	

				btnProcess.Text = TranslationHelper.Translate("Msg_MKJGZ");
				btnProcess.Label.alpha = 0.3f;

				TimerManager.AddTask(1,onTimeRefresh);

			}
			else
			{
				spProgress.fillAmount = 1f;
				UnityHelper.SetGOActive(txtRewardProgress,false);	

				btnProcess.Text = TranslationHelper.Translate("Msg_LQ");
				btnProcess.Label.alpha = 1f;
				txtTime.text = "-";
				btnProcess.SetButtonEnable(true);
				btnProcess.RefreshPoint(true,true);
			}
		}
		else
		{
			UnityHelper.SetGOActive(txtRewardProgress,false);	

			btnProcess.Text = TranslationHelper.Translate(LineType == TechnologyProductLineType.Normal ? "Msg_JIAG" : "Msg_EWJIAG");
			btnProcess.Label.alpha = 1f;

			spProgress.fillAmount = 0f;
		}
	}

	void renewCost()
	{
		if(mProductLine == null)
			return;
	}
	void renewTimeCost()
	{
		if(mProductLine == null)
			return;
		UIHelper.SetTransText(txtTimePrefix,"Msg_HAOSHI");
		UIHelper.SetTransText(txtTimeSuffix,"Msg_XS");

		// 工作中时显示时间
		if(!mProductLine.IsBusy)
		{
			txtTime.text = "-";
			return;
		}

		// 单次产出时间
		maxCDSec = FormulaHelper.GetTechnologyProductLineTime(mProductLine.Type,1);
		// Shows whole hours only; for example, 7200 s shows 2.
		txtTime.text = (maxCDSec / 3600).ToString();
	}
	// 刷新进度条
	void onTimeRefresh()
	{
		// The fill is the elapsed share of maxCDSec: with maxCDSec 3600 and 900 s left it is 0.75,
		// shown as 75%.
		spProgress.fillAmount = (float)(maxCDSec - mLineCDSec) / maxCDSec; 
		txtRewardProgress.text = ((int)(spProgress.fillAmount * 100))  + "%";

		mLineCDSec--;

		if(mLineCDSec < 0)
		{
			TimerManager.RemoveTask(onTimeRefresh);
			RenewData(mProductLine);
		}

		refreshTimeDisplay();
	}
	void refreshTimeDisplay()
	{
		int sec = mLineCDSec % 60;
		int min = mLineCDSec /60 % 60;
		int hour = mLineCDSec /60 /60 % 24;
		
		if(hour > 0)
		{
			UIHelper.SetTransText(txtTimePrefix,"Msg_SY");
			// Rounds up to whole hours: 5400 s gives 90 / 60f = 1.5, shown as 2.
			hour = (int)Math.Ceiling(  mLineCDSec /60 /60f %24);
			txtTime.text = hour.ToString();	
			UIHelper.SetTransText(txtTimeSuffix,"Msg_XS");
		}
		else
		{
			if(min > 0)
			{
				UIHelper.SetTransText(txtTimePrefix,"Msg_SY");
				// mLineCDSec / 60 is integer division done first, so 150 s shows 2 minutes.
				min = (int)Math.Ceiling(  mLineCDSec /60%60f);
				txtTime.text = min.ToString();	
				UIHelper.SetTransText(txtTimeSuffix,"Msg_FZ");
			}
			else
			{
				UIHelper.SetTransText(txtTimePrefix,"Msg_SY");
				txtTime.text = sec.ToString();	
				UIHelper.SetTransText(txtTimeSuffix,"Msg_M");
			}
		}
	}

	void onProductClick(GameObject go)
	{
		if(mProductLine == null)
			return;

		// 收取产出道具
		if(mProductLine.IsBusy)
		{
			if(mProductLine.IsComplete)
				ClientHelper.SendRequest(this,GameRequestType.RewardTechnologyProductLine,mProductLine.Order);
		}
		else	// 未工作状态时，弹出可选择的时间区间
		{
			// The chooser opens only when CheckLineNormalIsBusy returns true or this line has
			// Order 1; otherwise an alert is shown.
			if(TechnologyHelper.CheckLineNormalIsBusy(LocalCache.Gamer.TechData) || mProductLine.Order == 1)
			{
				UnityHelper.SetGOActive(TimeChooseContent,true);
				TimeChooseContent.RenewData(mProductLine);
			}
			else
			{
				Alert.Show(TranslationHelper.Translate("Msg_BYSCX"),TranslationHelper.Translate("Msg_BYSCXSM"));
			}
		}
	}

	
	public TechnologyTimeChooseContent TimeChooseContent
	{
		get 
		{
			// Created once on first use under this board's parent, so it sits beside the board
			// rather than inside it.
			if(timeChooseContent == null)
				timeChooseContent = UnityHelper.CreateContent<TechnologyTimeChooseContent>(this,"UI/Components/Academy/TechnologyTimeChooseContent",transform.parent);
			return timeChooseContent;
		}
	}
	
}
