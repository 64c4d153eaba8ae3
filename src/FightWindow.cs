/*
 * Hosts the fight and activity tabs. Start sets the return action to close this window type and
 * binds the instance to ClientNotifier, and OnDestroy unbinds it. The Observer-attributed methods
 * refresh the matching FightTab item when that game log type arrives. Prepare shows the second tab
 * only if cross-server or new-system content is enabled and sends queries for unlocked systems. It
 * then renders both tabs from cached data before returning the base Prepare.
 */
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Game;

/// <summary>
/// 战需窗口
/// </summary>
public class FightWindow : WindowBase
{
    public FightTab TabFight;
    public ActivityTab TabActivity;

    public List<TabButtonBase> ListTabs;
    public UIGrid gridTabOuter;
    /// <summary>
    /// 窗口初始化, 只进行私有变量的初始化
    /// </summary>
    void Start()
    {
        OnReturn = (GameObject gameObject) =>
        {
            WindowManager.CloseWindow(windowType);
        };
        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }
    /// <summary>
    /// 获取数据, 请求/计算
    /// </summary>
    /// <param name="vars">窗口参数</param>
    /// <returns></returns>
    public override IEnumerator Prepare(params object[] vars)
    {
        // The grid is repositioned after the tab is toggled so the visible tabs close any gap.
        UnityHelper.SetGOActive(ListTabs.Get(1), GlobalVar.EnableCrossServer == 1 || GlobalVar.EnableNewSystem == 1);//含跨服活动
        gridTabOuter.Reposition();
        if(!SystemLockHelper.IsSystemLock(SystemType.Copy))
        {
            ClientHelper.SendRequest(this, GameRequestType.CopyQuery);
        }
        // Arena and void-test queries go out only when their cached data is missing; copy and
        // treasure-map queries go out whenever the system is unlocked.
        if (!SystemLockHelper.IsSystemLock(SystemType.Arena) 
            && LocalCache.Gamer.ArenaData == null)
        {
            ClientHelper.SendRequest(this, GameRequestType.ArenaQuery);
        }
        if(!SystemLockHelper.IsSystemLock(SystemType.VoidTest) 
            && LocalCache.Gamer.VoidTestData == null
            )
        {
            ClientHelper.SendRequest(this, GameRequestType.VoidTestQuery);
        }
        if(!SystemLockHelper.IsSystemLock(SystemType.Treasuremap))
        {
            ClientHelper.SendRequest(this, GameRequestType.TreasuremapListQuery);
        }
        // The tabs render at once from whatever is cached; the observer methods below refresh
        // single items when the query results are reported.
        renewData();
        return base.Prepare(vars);
    }
    /// <summary>
    /// 窗体效果限制之前
    /// </summary>
    /// <param name="vars"></param>
    public override void Initialize(params object[] vars)
    {
        base.Initialize(vars);
    }
    /// <summary>
    /// 刷新窗体
    /// </summary>
    void renewData()
    {
        TabFight.RenewData();
        TabActivity.RenewData();
    }

    /// <summary>
    /// Both being challenged and an arena query trigger the same arena-item refresh.
    /// </summary>
    [Observer(GameLogType.ArenaBeChallenged)]
    [Observer(GameLogType.ArenaQuery)]
    public void OnArenaQuery(GameEvent evt)
    {
        TabFight.RenewItemData(FightActivityType.Arena);
    }

    [Observer(GameLogType.CopyHistoryQuery)]
    public void OnCopyQuery(GameEvent evt)
    {
        TabFight.RenewItemData(FightActivityType.Copy);
    }

    [Observer(GameLogType.VoidTestQuery)]
    public void OnVoidTestQuery(GameEvent evt)
    {
        TabFight.RenewItemData(FightActivityType.VoidTest);
    }

    [Observer(GameLogType.TreasuremapListQuery)]
    public void OnTreasuremapQuery(GameEvent evt)
    {
        TabFight.RenewItemData(FightActivityType.Treasure);
    }
}
