/*
 * Shows one dungeon's details (name, stars, enemies, drops and energy cost) and lets the player
 * enter it or sweep it once or ten times. Prepare reads the dungeon ID and optional sweep-item
 * figures from its arguments. For a positive ID, RenewData finds the entry and SetData fills the
 * labels, lists and button states. A sweep click goes through the checks in _auto, then
 * AutoSecretLand sends the request and disables both sweep buttons until OnSecretLandAuto or
 * OnFail re-enables them. The three sweep-item fields are set in Prepare, read in AutoSecretLand
 * and shrunk or cleared in OnSecretLandAuto after each result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using Destiny.Core;

public class DungeonDetailContent : WindowBase
{
    /// <summary>
    /// Number of runs for the multi-sweep button. It also multiplies the per-run energy cost for
    /// that button's label, colour and enable check: a cost of 6 gives 60.
    /// </summary>
    private const int autoTimes = 10;
    #region UI
    public UILabel NameLabel;           //名称
    public List<UISprite> StartList;    //星星列表
    public UILabel DescriptionLabel;    //描述
    public GameObject EnterBtn;        //进入副本按钮
    public GameObject BlackBg;         //点击背景关闭本界面
    public Transform EnemyOuter;       //怪物列表
    public UIScrollView mEnemyScroller;
    public Transform RewardOuter;      //奖励列表
    public UILabel EnergyCostLabel; 
    public ButtonBase AutoOneBtn;
    public UILabel EnergyOneLabel;
    public ButtonBase AutoTenBtn;
    public UILabel EnergyTenLabel;
    #endregion
    /// <summary>
    /// Set only by SetData. The click handlers return early while it is null, that is, until a
    /// matching ID has been loaded.
    /// </summary>
    public SecretLand_UI CurrentSecretLandData;
    [HideInInspector]
    public int SecretLandID;       
    /// <summary>
    /// Backing field for SweepContent. It stays null until the property first creates the panel.
    /// </summary>
    private DungeonSweepContent _sweepContent;
    private List<EnemyIcon> list_enemy = new List<EnemyIcon>();
    private List<DropItemIcon> list_drop = new List<DropItemIcon>();
    /// <summary>
    /// Item ID sent with a sweep request. AutoSecretLand sends 0 when no quantity remains.
    /// </summary>
    private int sweepItemID = 0;
    /// <summary>
    /// Quantity still needed. It starts from Prepare and is recomputed from the inventory after
    /// each sweep result.
    /// </summary>
    private int sweepNumber = 0;
    /// <summary>
    /// Total quantity required. Once the inventory holds at least this many, all three sweep-item
    /// fields are reset to 0.
    /// </summary>
    private int totalRequireNumber = 0;

    void Start()
    {
        // Registers the [Observer] methods below for game events. OnDestroy unregisters them.
        ClientNotifier.GetInstance().Bind(this);
        UIEventListener.Get(EnterBtn).onClick = OnEnterSecretLandClick;
        UIEventListener.Get(BlackBg).onClick = OnCloseThis;
        UIEventListener.Get(AutoOneBtn.gameObject).onClick = OnAutoOneClick;
        UIEventListener.Get(AutoTenBtn.gameObject).onClick = OnAutoTenClick;
        // Reading SweepContent here creates the sweep panel on first use. The panel is then kept
        // hidden until a sweep result arrives.
        UnityHelper.SetGOActive(SweepContent, false);
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="vars">0:SecretLand ID 1:  扫荡的道具ID 2：扫荡还需要数量 3：扫荡总需求</param>
    /// <returns></returns>
    public override IEnumerator Prepare(params object[] vars)
    {
        // Each argument falls back to 0 when it is absent, so a call with only an ID also resets
        // the sweep-item state. For example, vars {5} gives ID 5 with item, remaining and total
        // all 0.
        int secretLandId = vars.Length > 0 ? (int)vars.Get(0) : 0;
        sweepItemID = vars.Length > 1 ? (int)vars.Get(1) : 0;
        sweepNumber = vars.Length > 2 ? (int)vars.Get(2) : 0;
        totalRequireNumber = vars.Length > 3 ? (int)vars.Get(3) : 0;

        // An ID of 0 or less skips loading, so whatever was shown last stays on screen.
        if (secretLandId > 0)
        {
            RenewData(secretLandId);
        }

        return base.Prepare(vars);
    }

    /// <summary>
    /// 设置副本数据
    /// </summary>
    /// <param name="data">副本数据</param>
    public void SetData(SecretLand_UI data)
    {
        CurrentSecretLandData = data;

        SecretLandID = data.Source.SecretLandID;

        // History can be null when there is no record. renewStar then shows no stars and
        // renewButtonStatus disables sweeping.
        SecretLandHistory history = DungeonsHelper.GetHistory(SecretLandID);

        NameLabel.text = data.Source.Name;
        DescriptionLabel.text = data.Source.Description;

        renewStar(history);

        renewEnermyList(data.Source.EnemyList);
        // Each drop ID becomes an Item with count 1, so renewDropList can read its data for rarity
        // sorting.
        renewDropList(data.Source.DropItemList.Select(id => new Item(id, 1)).ToList());

        EnergyCostLabel.text = data.Source.EnergyCost.ToString();

        renewButtonStatus(data, history);
        SetCostEnergy(data);
    }

    /// <summary>
    /// 刷新按钮状态
    /// </summary>
    /// <param name="data"></param>
    /// <param name="history"></param>
    private void renewButtonStatus(SecretLand_UI data, SecretLandHistory history)
    {
        // The sweep buttons are shown only for Always-type dungeons. Hidden buttons still receive
        // an enable state below.
        bool isAlways = data.Source.Type == SecretLandType.Always;
        NGUITools.SetActive(AutoOneBtn.gameObject, isAlways);
        NGUITools.SetActive(AutoTenBtn.gameObject, isAlways);

        // One sweep needs three things: the sweep system is unlocked (false asks for no lock
        // prompt), the record has at least 3 stars, and there is energy for one run.
        bool a = !SystemLockHelper.IsSystemLock(SystemType.DungonSweep, false)
                 && history != null && history.StarLevel >= 3
                 && GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, data.SecretLand.EnergyCost);

        UIHelper.SetButtonEnable(AutoOneBtn.gameObject, a);

        // Same checks as above, but against ten runs' cost. With cost 6 and energy 50, one sweep
        // is enabled and ten sweeps are not.
        bool b = !SystemLockHelper.IsSystemLock(SystemType.DungonSweep, false)
                 && history != null && history.StarLevel >= 3
                 && GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, data.SecretLand.EnergyCost * autoTimes);

        UIHelper.SetButtonEnable(AutoTenBtn.gameObject, b);

        // Entering needs only one run's energy. Stars and the sweep lock do not matter here.
        bool c = GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, data.SecretLand.EnergyCost);

        UIHelper.SetButtonEnable(EnterBtn.gameObject, c);
    }
    /// <summary>
    /// 设置消耗的能量
    /// </summary>
    /// <param name="data"></param>
    private void SetCostEnergy(SecretLand_UI data)
    {
        int cost = data.SecretLand.EnergyCost;
        EnergyCostLabel.text = cost.ToString();
        // A label turns red only when the cost is above current energy; an equal amount stays
        // white.
        EnergyCostLabel.color = cost > LocalCache.Gamer.Energy ? Color.red : Color.white;

        EnergyOneLabel.text = cost.ToString();
        EnergyOneLabel.color = cost > LocalCache.Gamer.Energy ? Color.red : Color.white;

        EnergyTenLabel.text = (cost * autoTimes).ToString();
        // With cost 6 and energy 50, the one-run label shows 6 in white and the ten-run label
        // shows 60 in red.
        EnergyTenLabel.color = cost * autoTimes > LocalCache.Gamer.Energy ? Color.red : Color.white;
    }

    /// <summary>
    /// 刷新副本星级
    /// </summary>
    /// <param name="history">副本记录</param>
    private void renewStar(SecretLandHistory history)
    {
        // No history counts as 0 stars.
        int star = history != null ? history.StarLevel : 0;
        // Exactly three sprites are read from StartList. Indices at or above the star level are
        // hidden by scaling them to zero, so level 2 shows indices 0 and 1.
        for (int i = 0; i < 3; i++)
        {
            UISprite item = StartList[i];
            item.transform.localScale = i >= star ? Vector3.zero : Vector3.one;

        }
    }

    /// <summary>
    /// 刷新怪物列表
    /// </summary>
    /// <param name="enemyList">怪物列表</param>
    private void renewEnermyList(List<CopyEnemy> enemyList)
    {
        // Enemies are ordered ascending by EliteType before the pooled icons are refilled through
        // _getCopyEnemyIcon.
        enemyList = enemyList.OrderBy(t => t.EliteType).ToList();
        UnityHelper.ReShow(list_enemy, enemyList, _getCopyEnemyIcon);

        UnityHelper.RepositionUITable(EnemyOuter.gameObject);

        // The scroll view is turned off and on again so its enable handling re-runs after the
        // table has been repositioned.
        UnityHelper.SetGOActive(mEnemyScroller, false);
        UnityHelper.SetGOActive(mEnemyScroller, true);
    }

    /// <summary>
    /// 刷新掉落列表
    /// </summary>
    /// <param name="itemLis">掉落列表</param>
    private void renewDropList(List<Item> itemList)
    {
        // Drops are shown highest rarity first. Icons are reused from list_drop through
        // _getCopyItemDropIcon.
        itemList = itemList.OrderByDescending(t => t.Data.Rarity).ToList();
        UnityHelper.ReShow(list_drop, itemList, _getCopyItemDropIcon);

        UnityHelper.RepositionUITable(RewardOuter.gameObject);

        // Reactivates the reward table after repositioning, the same way the enemy scroller is
        // handled.
        UnityHelper.SetGOActive(RewardOuter.gameObject, false);
        UnityHelper.SetGOActive(RewardOuter.gameObject, true);
    }

    /// <summary>
    /// 进入副本
    /// </summary>
    /// <param name="go"></param>
    private void OnEnterSecretLandClick(GameObject go)
    {
        if (CurrentSecretLandData == null)
        {
            return;
        }
        int cost = CurrentSecretLandData.Source.EnergyCost;
        //能量不足时
        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, cost))
        {
            // When energy is short, this opens the energy purchase if purchases remain and
            // otherwise shows a message. In both cases the formation window is not opened.
            if (GamerHelper.HasBuyEnergyTimes(LocalCache.Gamer))
                UIManager.OpenBuyEnergy();
            else
                UIManager.ShowTransMessage(this, "Msg_GamerEnergyNotEnough");
            return;
        }

        // Hands this dungeon's ID to the formation window in SecretLand mode.
        WindowManager.OpenFormationWindow(WindowType.Formation, false, FormationType.SecretLand, SecretLandID, 0);
    }

    /// <summary>
    /// 点击背景关闭此界面
    /// </summary>
    /// <param name="go"></param>
    private void OnCloseThis(GameObject go)
    {
        WindowManager.CloseWindow(windowType, false);
    }
    /// <summary>
    /// 扫荡
    /// </summary>
    /// <param name="times"></param>
    private void _auto(int times)
    {
        // Re-checks on click the conditions that set the button states, because energy or stars
        // may have changed since SetData ran. The order is: data loaded, dungeon type, stars (with
        // a message), sweep lock, energy.
        if (CurrentSecretLandData == null)
            return;
        //非日常副本
        if (CurrentSecretLandData.Source.Type != SecretLandType.Always)
            return;

        SecretLandHistory history = DungeonsHelper.GetHistory(SecretLandID);
        if (history == null || history.StarLevel < 3)
        {
            UIManager.ShowTransMessage(this,"Msg_DungeonsNeed3StarToSweep");
            return;
        }

        if (SystemLockHelper.IsSystemLock(SystemType.DungonSweep, true))
            return;

        // Total energy for all runs: cost 6 and 10 runs needs 60.
        int cost = CurrentSecretLandData.Source.EnergyCost * times;

        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.Energy, cost))
        {
            if (GamerHelper.HasBuyEnergyTimes(LocalCache.Gamer))
                UIManager.OpenBuyEnergy();
            else
                UIManager.ShowTransMessage(this, "Msg_GamerEnergyNotEnough");
            return;
        }
        AutoSecretLand (SecretLandID, times);
    }

    private void OnAutoOneClick(GameObject go)
    {
        _auto(1);
    }

    private void OnAutoTenClick(GameObject go)
    {
        _auto(autoTimes);
    }
    private void OnCloseClick(GameObject go)
    {
        if (windowType != WindowType.None)
            WindowManager.CloseWindow(windowType);
        else
            NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// 刷新副本数据
    /// </summary>
    /// <param name="secretLandID"></param>
    internal void RenewData(int secretLandID)
    {
        List<SecretLand_UI> list = DungeonsHelper.GetSecretLandList(0, SecretLandType.Always);
        SecretLand_UI data = list.Find(t => t.Source.SecretLandID == secretLandID);
        if (data != null)
        {
            SetData(data);
        }
    }

    /// <summary>
    /// 自动扫荡
    /// </summary>
    /// <param name="secretLandID">副本ID</param>
    /// <param name="times">扫荡次数</param>
    public void AutoSecretLand(int secretLandID, int times)
    {
        // With no remaining quantity, the request carries item ID 0, and the field stays 0
        // afterwards.
        if (sweepNumber <= 0)
        {
            sweepItemID = 0;
        }
        // Request arguments are dungeon ID, run count, 0, sweep item ID, remaining quantity and
        // total required.
        ClientHelper.SendRequest(this, GameRequestType.SecretLandAuto, secretLandID, times,0,sweepItemID,sweepNumber,totalRequireNumber);

        // Both sweep buttons stay disabled until a sweep result or a Fail event arrives, so
        // repeated clicks cannot send further requests meanwhile.
        AutoOneBtn.SetDisEnable(true);
        AutoTenBtn.SetDisEnable(true);
    }

    /// <summary>
    /// 自动扫荡
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SecretLandAuto)]
    public void OnSecretLandAuto(GameEvent evt)
    {
        UnityHelper.SetGOActive(SweepContent, true);

        // Argument 0 must be the drop list and argument 1 the dungeon ID. Any other shape makes
        // these casts throw InvalidCastException.
        List<CopyAutoDrop> autoResult = (List<CopyAutoDrop>)evt.getArgs()[0];
        int secretlandID = (int)evt.getArgs()[1];
        
        SweepContent.RenewAutoResult(autoResult);
        //有存档数据的副本的自动扫荡后，刷新副本的星级信息
        RenewData(secretlandID);

        AutoOneBtn.SetDisEnable(false);
        AutoTenBtn.SetDisEnable(false);


        // After an item-assisted sweep, the remaining quantity is recomputed from the inventory.
        // With total 10 and 4 held, remaining becomes 6; with 12 held, all three fields are reset
        // to 0.
        if (sweepItemID != 0) //已经使用了扫荡道具
        {
            int number = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, sweepItemID);
            if (number >= totalRequireNumber)  //如果道具总数大于了总需求，则标记为没有使用道具
            {
                sweepItemID = 0;
                sweepNumber = 0;
                totalRequireNumber = 0;
            }
            else
            {
                sweepNumber = totalRequireNumber - number;//修改道具扫荡还需的数量
            }
        }

        
    }

    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnDepositChange(GameEvent evt)
    {
        // Reloads the shown dungeon so the energy labels and button states are recomputed. Nothing
        // changes if the ID is not found.
        RenewData(SecretLandID);
    }

    [Observer(GameLogType.Fail)]
    public void OnFail(GameEvent evt)
    {
        // Any Fail event re-enables the sweep buttons that AutoSecretLand disabled.
        AutoOneBtn.SetDisEnable(false);
        AutoTenBtn.SetDisEnable(false);
    }

    #region Item
    /// <summary>
    /// 创建怪物头像
    /// </summary>
    /// <param name="index">下标</param>
    private EnemyIcon _getCopyEnemyIcon(int index)
    {
        // The factory runs only when the pool needs a new icon. It loads the prefab under
        // EnemyOuter and resets its position and scale so the table can lay it out.
        EnemyIcon item = UnityHelper.GetOrCreateNewComponent(list_enemy, index, () =>
        {
            GameObject pref = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Copy/EnemyItem");
            pref.transform.parent = EnemyOuter;
            pref.transform.localPosition = Vector3.zero;
            pref.transform.localScale = Vector3.one;
            return pref.GetComponent<EnemyIcon>();
        });
        return item;
    }

    /// <summary>
    /// 创建道具头像
    /// </summary>
    /// <param name="index">下标</param>
    private DropItemIcon _getCopyItemDropIcon(int index)
    {
        // Creates or reuses the icon under RewardOuter, then resets its scale and rotation.
        DropItemIcon item = UnityHelper.CreateComponent(list_drop, index, "UI/Components/Copy/DropItemIcon", RewardOuter);
        item.transform.localScale = Vector3.one;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        return item;
    }
    #endregion

    /// <summary>
    /// Instantiates the sweep panel as a child of this window on first access and returns the same
    /// instance afterwards.
    /// </summary>
    public DungeonSweepContent SweepContent 
    {
        get 
        {
            if (_sweepContent == null)
            {
                GameObject pref = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Dungeon/DungeonSweepContent");
                pref.transform.parent = this.transform;
                pref.transform.localPosition = Vector3.zero;
                pref.transform.localScale = Vector3.one;
                _sweepContent = pref.GetComponent<DungeonSweepContent>();
            }
            return _sweepContent;
        }
    }
}
