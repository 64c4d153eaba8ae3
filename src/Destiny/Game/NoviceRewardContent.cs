/*
 * Drives the novice reward window: a column of tabs with one per root quest, a quest list for the
 * selected root, and a cumulative reward page shown when the tab with value 99 is checked. Prepare
 * builds the tabs, the red points and the countdown label, and Initialize checks the first tab and
 * fills its quests. Quest-complete, cumulative-reward and objective events from ClientNotifier
 * rebuild the affected lists and red points, while curRootID remembers which root's quests to
 * refill. Rows and tabs are obtained by index through UnityHelper.CreateComponent, which is given
 * the cached list, a prefab path and the parent grid.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
namespace Destiny.Game
{
	public class NoviceRewardContent : WindowBase
	{
		public UILabel TxtRemainDays;
		//任务表
		public UIGrid gridTabOuter;
		public TabButtonBase tabTotalReward;
		public UIScrollView mTabScroller;
		public UISprite spTabBottom;
		//任务领取
		public GameObject questObj;
		public UIGrid gridQuestOuter;
		public UIScrollView mQuestScroller;
		//累计数据
		public GameObject rewardObj;
		public UIGrid gridRewardOuter;
		//累计进度数据
		public ProgressBar pbTotalProgress;

		public GameObject BtnQA;

		/// <summary>
		/// Tab buttons handed out by _getQuestTab; refreshPoint and renewRewardItem walk all of
		/// them.
		/// </summary>
		private List<NoviceRewardTabButton> listQuestTabs = new List<NoviceRewardTabButton> ();
		private List<NoviceRewardItem> listRewardItem = new List<NoviceRewardItem> ();
		private List<NoviceTotalRewardItem> listTotalRewardItem = new List<NoviceTotalRewardItem> ();

		/// <summary>
		/// Root whose rows are currently shown; 0 means none has been loaded yet, and OnGetReward
		/// checks this before refilling.
		/// </summary>
		private int curRootID;
		/// <summary>
		/// Last checked tab, which onLockTabChnge unchecks when a locked tab switches the quest
		/// list.
		/// </summary>
		private TabButtonBase mTab;

		void Start ()
		{
			// Paired with the Unbind in OnDestroy, so the Observer handlers below receive events
			// only while the window exists.
			ClientNotifier.GetInstance ().Bind (this);
			OnReturn = OnClose;
			if(BtnQA != null) {
				UIEventListener.Get(BtnQA).onClick = onRuleClick;
			}
			// Both the momentum and the stop callbacks update the bottom hint, so it follows the
			// tab list while it scrolls.
			mTabScroller.onStoppedMoving = onStopMoveingHandler;
			mTabScroller.onMomentumMove = onStopMoveingHandler;
		}

		void OnDestroy ()
		{
			ClientNotifier.GetInstance ().Unbind (this);
		}

		public override IEnumerator Prepare (params object[] vars)
		{
			// initData runs synchronously before the base coroutine is returned.
			initData ();
			return base.Prepare (vars);
		}

		public override void Initialize (params object[] vars)
		{
			base.Initialize (vars);
			// With no root quests there is no tab to check, and the quest list stays empty.
			if (listQuestTabs.Count > 0) {
				NoviceRewardTabButton tab = listQuestTabs [0];
				tab.Tab.Checked = true;
				renewQuest (tab.RootQuestID);
			}
		}

		private void initData ()
		{
			renewTabs ();
			refreshPoint ();

			//活动结束倒计时
			double seconds = TimeHelper.GetRemainTime (LocalCache.Gamer.NoviceQuestExpireTime);
			// The countdown shows only while NoviceRewardDays is below NewGamerQuestWatchDay;
			// otherwise the ended message is shown.
			int remainfiveday = GlobalVar.NewGamerQuestWatchDay - LocalCache.Gamer.NoviceRewardDays;
			if (remainfiveday > 0) {
				// Above a day the time rounds up to days (90000 s shows 2); above a minute it
				// rounds up to hours (90 s shows 1); otherwise whole seconds are shown.
				if (seconds > 24 * 60 * 60) {
					TxtRemainDays.text = ((int)Math.Ceiling (seconds / (24 * 60 * 60))).ToString() + TranslationHelper.Translate("Msg_T");//天;
				} else if (seconds > 60) {
					TxtRemainDays.text = ((int)Math.Ceiling (seconds / (60 * 60))).ToString() + TranslationHelper.Translate("Msg_XS");//小时;
				}else
					TxtRemainDays.text = ((int)seconds).ToString()+ TranslationHelper.Translate("Msg_M"); //秒;
			} else {
				TxtRemainDays.text = TranslationHelper.Translate("Msg_HDYJSJJGB");//活动已结束,敬请关闭;
			}


		}

		void OnClose (GameObject gameObject)
		{
			WindowManager.CloseWindow (windowType, true, true, true);
		}

		//Refresh Tabs For Root Quest
		private void renewTabs ()
		{
			// One tab per root quest in Order order; tabs beyond the count are not touched here.
			List<QuestSource> lists= NoviceQuestHelper.GetNoviceRootQuest ();
			int count = lists.Count;
			for (int index = 0; index < count; index++) {
				NoviceRewardTabButton tabBtn = _getQuestTab (index);
				tabBtn.SetData (lists [index]);
			}
			
		}

		private void renewQuest (int rootID)
		{
			curRootID = rootID;
			List<Quest_UI> dataList = NoviceQuestHelper.GetNoviceRewardQuest (rootID);
			// ReShow is given the row cache, the new data and the row factory, so the rows match
			// dataList.
			UnityHelper.ReShow (listRewardItem, dataList, _getRewardItem);
			// The grid and scroller are reset after the rows change, so the layout fits the new
			// row count.
			gridQuestOuter.Reposition ();
			mQuestScroller.ResetPosition ();
		}

		private void renewTotalReward ()
		{
			//当前完成总任务数
			List<QuestSource> listQuestS = SourceCache<QuestSource>.GetSourceList ().ToList ().Where (t => t.Type == QuestType.NewGamerQuest).ToList ();
			int completeNum = listQuestS.Count (t => QuestHelper.HasRewardedQuest (t.QuestID));
			//总任务数
			int maxNum = listQuestS.Count;
			
			pbTotalProgress.SetValue (completeNum, maxNum);

			// Stages of ten rounded up: 25 quests give 3 stages and 20 give 2.
			int stage = (int)Math.Ceiling ((double)(maxNum / 10f));
			List<NoviceTotalReward_UI> dataList = NoviceQuestHelper.GetTotalRewardList (stage, maxNum, completeNum);
			int count = dataList.Count;
			for (int index = 0; index < count; index++) {
				NoviceTotalRewardItem t = _getTotalRewardItem (index);
				t.SetData (dataList [index]);
			}
			gridRewardOuter.Reposition ();
		}

		//领取完成之后刷新状态
		private void renewRewardItem ()
		{
			for(int index =  0;index < listRewardItem.Count;index++)
			{
				// Inactive rows are skipped and keep their previous status.
				if(listRewardItem[index].isActiveAndEnabled)
					listRewardItem[index].RenewItemStatus();
			}
			for (int index = 0; index < listQuestTabs.Count; index++) {
				if (listQuestTabs [index].isActiveAndEnabled) {
					listQuestTabs [index].RenewRedpoint ();
				}
			}
		}

		//刷新状态小红点
		private void refreshPoint ()
		{
			for (int index = 0; index < listQuestTabs.Count; index++) {
				NoviceRewardTabButton tabBtn = listQuestTabs [index];
				tabBtn.RenewRedpoint ();
			}

			// Counts the novice quests in the gamer's quest history, looking each id up in the
			// quest cache.
			int hasCompleteNum = LocalCache.Gamer.QuestHistoryList.Count (qid => SourceCache<QuestSource>.GetSource(qid).Type == QuestType.NewGamerQuest);

			// Integer division drops partial stages: 27 done with 10 rewarded gives 17 / 10 * 10 =
			// 10, so the red point shows; 15 done with 10 rewarded gives 0 and hides it.
			int num = (hasCompleteNum - LocalCache.Gamer.SpecialActivityData.HasRewardedFiveDaysNum) / 10 * 10;
			tabTotalReward.RefreshPoint (num / 10 > 0 ? true : false);

		}

		//Handler View
		public void onQuestTabChange (TabButtonBase tab)
		{
			if (tab.Checked) {
				mTab = tab;
				// Tab value 99 selects the cumulative reward page; any other value is taken as a
				// root quest id.
				if (tab.Value != 99) {
					renewQuest (tab.Value);
				} else {
					renewTotalReward ();
					UnityHelper.SetGOActive (questObj, false);
				}
			}
		}

		/// <summary>
		/// A locked tab unchecks the previous tab, shows the quest panel again and loads the given
		/// root's quests.
		/// </summary>
		public void onLockTabChnge (int value)
		{
			if (mTab != null) {
				mTab.Checked = false;
			}
			UnityHelper.SetGOActive (questObj, true);
			renewQuest (value);
		}

		//get Reward
		private void onGetRewardHandler (int questID)
		{
			// Only sends the request; the view is refreshed from the QuestComplete observer, not
			// here.
			ClientHelper.SendRequest (this, GameRequestType.GetFirstchargeReward, questID);
		}

		//help
		private void onRuleClick (GameObject go)
		{
			UIManager.OpenDescContent (""+TranslationHelper.Translate ("Msg_XSFLSM")+"", "◆"+TranslationHelper.Translate ("Msg_MTDHJSYPXDRWx") + "\\n◆" +
				TranslationHelper.Translate ("Msg_DCDMBYDxKLQDJLYDx") + "\\n◆" +
				TranslationHelper.Translate ("Msg_HDQJxJLZHDJMZLQx")+"", ""+TranslationHelper.Translate ("Msg_HDQJxDCZDMBxJKLQZGJLx")+"");
		}

		//现象ScrollView 停止时触发的效果
		private void onStopMoveingHandler ()
		{
			// A scroll bar value of 0.95 or more counts as the bottom and hides spTabBottom.
			bool isBottom = mTabScroller.verticalScrollBar.value >= 0.95f;
			UnityHelper.SetGOActive (spTabBottom, !isBottom);

		}

		[Observer(GameLogType.QuestComplete)]
		public void OnGetReward (GameEvent evt)
		{
			// Rows refresh in place first, then the cumulative page rebuilds, then the current
			// root's list is refetched and resorted, and the red points update last.
			renewRewardItem ();
			renewTotalReward ();
			if (curRootID != 0) 
				renewQuest (curRootID);
			refreshPoint ();
		}

		[Observer(GameLogType.FiveDaysQuestReward)]
		public void OnGetTotalReward (GameEvent evt)
		{
			renewTotalReward ();
			refreshPoint ();
		}

		[Observer(GameLogType.ObjectiveRenew)]
		public void OnObjectiveRenew (GameEvent evt)
		{
			renewTotalReward ();
			refreshPoint ();
		}

		//Generate View
		private NoviceRewardItem _getRewardItem (int index)
		{
			NoviceRewardItem item = UnityHelper.CreateComponent (listRewardItem, index, "UI/Components/Activity/Components/NoviceRewardItem", gridQuestOuter.transform);
			// Each row's claim button routes through onGetRewardHandler.
			item.OnGetRewardAction = onGetRewardHandler;
			return item;
		}

		private NoviceRewardTabButton _getQuestTab (int index)
		{
			NoviceRewardTabButton tabBtn = UnityHelper.CreateComponent(listQuestTabs, index, "UI/Components/Activity/Components/NoviceRewardTabButton", gridTabOuter.transform);
			// Every tab activates questObj and reports both normal and locked changes back to this
			// window.
			tabBtn.Tab.SetActivateObject (questObj); //activity
			tabBtn.Tab.TabChangeAction = onQuestTabChange;
			tabBtn.Tab.LockTabChangeAction = onLockTabChnge;
			return tabBtn;
		}

		private NoviceTotalRewardItem _getTotalRewardItem (int index)
		{
			NoviceTotalRewardItem item = UnityHelper.CreateComponent (listTotalRewardItem, index, "UI/Components/Activity/Components/NoviceTotalRewardItem",gridRewardOuter.transform);
			return item;
		}
	}
}
