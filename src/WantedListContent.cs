/*
 * Drives the bounty window, which has one tab per rarity. Each tab lists bounty NPCs, shows
 * details for the chosen one and, when the tab is empty, a refresh countdown; an airship button
 * shows remaining daily uses and its own cooldown. Prepare binds the window to ClientNotifier,
 * sends the bounty and airship queries and draws tab 2 from cached player data, and the Observer
 * methods redraw when bounty or airship events arrive. Three timer callbacks drive the per-second
 * countdowns and a delayed airship re-query, and OnDestroy removes all three along with the
 * notifier binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class WantedListContent : WindowBase
{

    public UITexture tureNPC;

    public UILabel txtDesc;

    public ButtonBase btnRDDetail;

    public UILabel txtInformation;

    public List<TabButtonBase> listDiffcultTabs;

    public UIScrollView monsterScroller;

    public UIGrid gridMonsterItem;

    public UILabel txtRereshTime;

    public GameObject boatObj;

    public UILabel txtBoatRenewTime;

    public ButtonBase btnGoto;

    public UILabel txtBoatTimes;

    private List<WantedIconItem> listCacheItem;

    private WantedIconItem curIconItem;

    /// <summary>
    /// Rarity value of the tab chosen through OnTabChange; OnWantedRenew redraws this tab.
    /// </summary>
    private int mTab = 0;

    /// <summary>
    /// Group drawn by the last initData call; it is null when the player has no group of that
    /// rarity.
    /// </summary>
    private WantedNpcGroup mNPCGroup = null;

    private WantedNpc mChoosedNPC = null;

    /// <summary>
    /// List actually shown; it is set in every initData pass that reaches the display, and the Goto
    /// button's enabled state reads its Count.
    /// </summary>
    private List<WantedNpc> mCurNPCList = null;

    /// <summary>
    /// Seconds left until the empty tab refreshes; each wantedCDRefresh tick lowers it by one.
    /// </summary>
    private int mCDSec = 0;

    /// <summary>
    /// Seconds left on the airship cooldown; the Goto button stays disabled while it is above 0.
    /// </summary>
    private int mBoatCDSec = 0;

    private int requestCDSec = 0;

    public WantedListContent()
    {
        listCacheItem = new List<WantedIconItem>();
    }

    void Start()
    {
        UIEventListener.Get(btnRDDetail.gameObject).onClick = new UIEventListener.VoidDelegate(onRewardDetailClick);
        UIEventListener.Get(btnGoto.gameObject).onClick = new UIEventListener.VoidDelegate(onBoatGoToClick);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<WantedListContent>(this);
        TimerManager.RemoveTask(wantedCDRefresh);
        TimerManager.RemoveTask(boatCDRefresh);
        TimerManager.RemoveTask(requestBoatTimes);
    }

    public override System.Collections.IEnumerator Prepare(params object[] vars)
    {
        ClientNotifier.GetInstance().Bind<WantedListContent>(this);
        ClientHelper.SendRequest(this, GameRequestType.QueryWanted);
        ClientHelper.SendRequest(this, GameRequestType.RefreshAirshipTimes);

        // Find returns null when no tab has Value 2, so the Checked assignment would throw.
        this.listDiffcultTabs.Find(t => t.Value == 2).Checked = true;
        this.initData(2);

        // These three calls must come after initData, because renewBoatCD reads mCurNPCList.Count,
        // which is null until initData sets it.
        this.renewBoatCD();
        this.renewBoatTimes();
        this.renewBoatRequestCD();

        return base.Prepare(vars);
    }

    private WantedIgnorePanel _ignorePanel = null;
    private WantedIgnorePanel IgnorePanel
    {
        get
        {
            if (this._ignorePanel == null)
            {
                this._ignorePanel = UnityHelper.CreateContent<WantedIgnorePanel>(this, "UI/Components/Wanted/WantedIgnorePanel", this.transform);
                UnityHelper.SetGOActive(this._ignorePanel, false);
                // onIngoreClickHandler clears the highlight on the current icon, so closing the
                // panel restores it.
                this._ignorePanel.OnCloseAction = () =>
                {
                    if(this.curIconItem != null)
                    {
                        this.curIconItem.IsChoosed = true;
                    }
                };
            }
            return this._ignorePanel; 
        }
    }

    private WantedRewardListContent _rewardContent = null;
    private WantedRewardListContent RewardListContent
    {
        get
        {
            if (this._rewardContent == null)
            {
                this._rewardContent = UnityHelper.CreateContent<WantedRewardListContent>(this, "UI/Components/Wanted/WantedRewardListContent", this.transform);
            }
            return this._rewardContent;
        }
    }

    private WantedEnemyListContent _enemyContent = null;
    private WantedEnemyListContent EnemyContent
    {
        get
        {
            if (this._enemyContent == null)
            {
                this._enemyContent = UnityHelper.CreateContent<WantedEnemyListContent>(this, "UI/Components/Wanted/WantedEnemyListContent", this.transform);
            }
            return this._enemyContent;
        }
    }

    private void initData(int tab = 2)
    {
        // Switching tabs hides an ignore panel that is still attached to an icon from the previous
        // tab.
        if (this._ignorePanel != null)
        {
            UnityHelper.SetGOActive(this._ignorePanel, false);
        }

        var curGroup = LocalCache.Gamer.WantedData.GroupList.Where(g => (int)g.Rarity == tab).FirstOrDefault();

        this.mNPCGroup = curGroup;

        // A missing group is treated as an empty list, so the empty-tab path runs.
        var data = curGroup == null ? new List<WantedNpc>() : curGroup.NpcList;

        data = data.ToFixedList(5);

        UnityHelper.ReShow(listCacheItem, data, this._getItem);

        this.gridMonsterItem.Reposition();
        this.monsterScroller.ResetPosition();
        this.mCurNPCList = data;

        // The first NPC is selected automatically by finding the icon whose data has the same
        // WantedID.
        if (data.Count > 0)
        {
            int firstNPC = (data.First()).WantedID;
            var targetItem = this.listCacheItem.Find(t => t.Data != null && t.Data.WantedID == firstNPC);
            this.onItemClickHandler(targetItem);
        }
        else
        {
            UnityHelper.SetGOActive(this.txtInformation, false);
			int unLevel = WantedHelper.GetWantedUnlockLevelByRarity(((Rarity)tab));
            // When the tab's rarity is not unlocked at the player's level, only the required level
            // is shown and the method returns before the airship and Goto button updates.
            if (unLevel > 0 && LocalCache.Gamer.Level < unLevel)
            {
                this.txtRereshTime.SetTransFormat("Msg_TJLJSDJ", unLevel);
                UnityHelper.SetGOActive(this.txtRereshTime, true);
                UnityHelper.SetGOActive(this.boatObj, false);
                return;
            }
        }

        // The countdown replaces the airship area only for an existing group with a set
        // RefreshDate and no NPCs; for example, an empty unlocked group shows the timer and hides
        // boatObj.
        bool showReshrench = (curGroup != null && curGroup.RefreshDate != DateTime.MinValue && data.Count <= 0);
        UnityHelper.SetGOActive(this.txtRereshTime, showReshrench);
        UnityHelper.SetGOActive(this.boatObj, !showReshrench);

        if (showReshrench)
        {
            this.mCDSec = (int)TimeHelper.GetRemainTime(curGroup == null ? TimeHelper.Now : curGroup.RefreshDate);
            // One immediate tick draws the time at once. Any earlier task for this callback is
            // removed before a new one is added, and none is added when the time has already run
            // out.
            this.wantedCDRefresh();
            TimerManager.RemoveTask(wantedCDRefresh);
            if (this.mCDSec > 0) { TimerManager.AddTask(1, this.wantedCDRefresh); }
        }

        this.btnGoto.SetButtonEnable(mCurNPCList.Count > 0 && this.mBoatCDSec <= 0 && LocalCache.Gamer.AirshipTranportTimes > 0, false, true);
    }

    private void renewNPCData(WantedNpc npc)
    {
        this.mChoosedNPC = npc;
        UnityHelper.SetGOActive(this.txtInformation, true);
        this.txtInformation.SetTransFormat("Msg_TJQBMS", npc.WantedData.MobData.Name, npc.TownData.ZoneData.Name, MapHelper.Name(npc.TownData));
    }

    private void wantedCDRefresh()
    {
        // The text is drawn before the decrement. With mCDSec = 2, the first tick shows 2 and the
        // second shows 1; at 0 that text is replaced, the timer stops and bounty data is queried
        // again.
        this.txtRereshTime.SetTransFormat("Msg_TJLSXSJ", TimeHelper.GetRemainTimeStr3(this.mCDSec));
        this.mCDSec--;
        if (this.mCDSec <= 0)
        {
            this.txtRereshTime.SetTransText("Msg_TJLJJSX");
            TimerManager.RemoveTask(wantedCDRefresh);
            ClientHelper.SendRequest(this, GameRequestType.QueryWanted);
        }
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // A toggle reports both checking and unchecking, and only the newly checked tab triggers a
        // redraw.
        if(!tab.Checked)
        {
            return;
        }

        this.mTab = tab.Value;
        TimerManager.RemoveTask(wantedCDRefresh);
        this.initData(tab.Value);
    }

    private void onItemClickHandler(WantedIconItem item)
    {
        if (item == null || item.Data == null)
        {
            return;
        }

        // The previous icon loses its highlight, and an open ignore panel is closed before the
        // selection moves.
        if (this.curIconItem != null)
        {
            if (this._ignorePanel != null && this._ignorePanel.isActiveAndEnabled)
            {
                this._ignorePanel.Close();
            }
            this.curIconItem.IsChoosed = false;
        }

        this.curIconItem = item;
        this.curIconItem.IsChoosed = true;

        renewNPCData(item.Data);
    }

    private void onIngoreClickHandler(WantedIconItem item)
    {
        if(this.curIconItem != null)
        {
            this.curIconItem.IsChoosed = false;
        }
        // The shared ignore panel is reparented under the clicked icon, and its local position and
        // scale are reset so it sits exactly on that icon.
        this.IgnorePanel.transform.parent = item.transform;
        this.IgnorePanel.transform.localPosition = Vector3.zero;
        this.IgnorePanel.transform.localScale = Vector3.one;
        // This reads mNPCGroup.Rarity, so it relies on the icon belonging to the group that
        // initData last drew.
        this.IgnorePanel.RenewData(item.Data.WantedID, (int)this.mNPCGroup.Rarity, item.btnCancel.transform);
    }

    private void onRewardDetailClick(GameObject go)
    {
        UnityHelper.SetGOActive(this.EnemyContent, true);
        this.EnemyContent.RenewData();
    }

    private void onBoatGoToClick(GameObject go)
    {
        // With no NPCs a message is shown. Otherwise the client first moves to the chosen NPC's
        // tag in its town, then asks the server for the transport.
        if (this.mCurNPCList.Count <= 0)
        {
            UIManager.ShowTransMessage(this, "GameExceptionType_WantedNpcNotFound", false); return;
        }
        if (this.mChoosedNPC != null)
        {
            TownManager.EnterToUnitByUnitTagInTown(this.mChoosedNPC.TownID, this.mChoosedNPC.TownPositionTag);
            ClientHelper.SendRequest(this, GameRequestType.TransportToTown, this.mChoosedNPC.TownID);
        }
    }

    private void renewBoatCD()
    {
        // There is no cooldown to show when the next transport time is unset (MinValue or
        // MaxValue) or when uses remain. In that case the use count is shown and the countdown
        // text is cleared.
        if (LocalCache.Gamer.NextAirshipTransportTime == DateTime.MinValue
            || LocalCache.Gamer.NextAirshipTransportTime == DateTime.MaxValue
            || LocalCache.Gamer.AirshipTranportTimes > 0)
        {
            UnityHelper.SetGOActive(this.txtBoatTimes, true);
            this.txtBoatRenewTime.text = string.Empty;
            this.btnGoto.SetButtonEnable(mCurNPCList.Count > 0 && LocalCache.Gamer.AirshipTranportTimes > 0, false, true);
            return;
        }

        this.mBoatCDSec = (int)TimeHelper.GetRemainTime(LocalCache.Gamer.NextAirshipTransportTime);
        this.boatCDRefresh();
        TimerManager.RemoveTask(boatCDRefresh);
        if (this.mBoatCDSec > 0) { TimerManager.AddTask(1, this.boatCDRefresh); }

    }

    private void boatCDRefresh()
    {
        UnityHelper.SetGOActive(this.txtBoatTimes, false);
        // Each tick re-evaluates the button, so it becomes enabled on the tick where mBoatCDSec
        // has reached 0.
        this.btnGoto.SetButtonEnable(mCurNPCList.Count > 0 && mBoatCDSec <= 0 && LocalCache.Gamer.AirshipTranportTimes > 0, false, true);
        this.txtBoatRenewTime.SetTransFormat("（{0}）", TimeHelper.GetRemainTimeStr2(this.mBoatCDSec));
        this.mBoatCDSec--;
        // The check is < 0 rather than <= 0, so the 0 second is shown too. For example, mBoatCDSec
        // = 1 shows 1, then 0, then stops and refreshes the airship uses.
        if (this.mBoatCDSec < 0)
        {
            TimerManager.RemoveTask(boatCDRefresh);
            this.txtBoatRenewTime.text = string.Empty;

            UnityHelper.SetGOActive(this.txtBoatTimes, true);
            ClientHelper.SendRequest(this, GameRequestType.RefreshAirshipTimes);
        }
    }

    private void renewBoatTimes()
    {
        this.txtBoatTimes.text = string.Format("({0}/{1})", LocalCache.Gamer.AirshipTranportTimes, GetAirShipTransportTimes());
    }

    private int GetAirShipTransportTimes()
    {
        int value = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, TechnologyBuffType.AirshipDailyTimes);
        // The daily maximum is the global base plus the technology buff; renewBoatTimes shows it
        // as the denominator, for example (2/5).
        return GlobalVar.AirshipDailyTimes + value; //最大的空中商人使用次数是
    }

    private void renewBoatRequestCD()
    {
        // The re-query is scheduled 5 seconds after the next transport time. If that time has
        // already passed, the query is sent at once.
        this.requestCDSec = (int)TimeHelper.GetRemainTime(LocalCache.Gamer.NextAirshipTransportTime);
        if (this.requestCDSec > 0)
        {
            TimerManager.AddTask((this.requestCDSec + 5), requestBoatTimes);
        }
        else
        {
            ClientHelper.SendRequest(this, GameRequestType.RefreshAirshipTimes);
        }
    }

    private void requestBoatTimes()
    {
        // The task is removed at its first run, so it acts as a one-shot timer.
        TimerManager.RemoveTask(requestBoatTimes);
        ClientHelper.SendRequest(this, GameRequestType.RefreshAirshipTimes);
    }

    [Observer(GameLogType.WantedQuery)]
    [Observer(GameLogType.WantedAdd)]
    [Observer(GameLogType.WantedRemove)]
    public void OnWantedRenew(GameEvent evt)
    {
        this.initData(this.mTab);
        this.renewBoatCD();
        this.renewBoatTimes();
        this.renewBoatRequestCD();
    }

    [Observer(GameLogType.AirshipCDRenew)]
    [Observer(GameLogType.AirshipTimesChange)]
    [Observer(GameLogType.AirshipTimesChange)]
    public void OnAirshipCDRenew(GameEvent evt)
    {
        this.renewBoatTimes();
        this.renewBoatCD();
        this.renewBoatRequestCD();
    }

    /// <summary>
    /// 获取列表物品
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private WantedIconItem _getItem(int index)
    {
        WantedIconItem item = UnityHelper.CreateComponent<WantedIconItem>(listCacheItem, index, "UI/Components/Wanted/WantedIconItem", this.gridMonsterItem.transform);
        item.OnItemClickAction = this.onItemClickHandler;
        item.OnIngoreClickAction = this.onIngoreClickHandler;
        return item;
    }
}
