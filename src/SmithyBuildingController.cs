/*
 * Drives the smithy building screen, where tab buttons in listTab, looked up by their Value 1 to
 * 5, choose which content panel is shown. Initialize and RenewUI pick the starting tab from their
 * first argument, and a checked tab reaches SwithContent through OnTabButtonClick to refresh the
 * matching panel. The forging, decompose, reform and ore panels are created only the first time
 * their property is read. Player actions go out as server requests, and the Observer-tagged
 * methods refresh panels and the tab red dots when the matching game log events come back. Start
 * and OnDestroy pair the notifier binding with the ambient sound.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;
using System.Linq;
using System;

public class SmithyBuildingController : BuildUIBase {

    public const int SmithyMobID = 102;

    public GameObject TabParent;             //标签按钮父物体

    public SmithyMeltingContent MeltingContent; //熔炼内容

    public SPShopContent shopContent;

    /// <summary>
    /// Assigned in Start and used as the parent of every lazily created panel, so panel properties
    /// should not be read before Start has run.
    /// </summary>
    Transform ContentTrans;                 //内容物体父物体

    //成员变量
    int currentTabTag = -1;                 //当前标签ID

    /// <summary>
    /// Holds the id returned when Initialize starts the looping ambient sound, so that OnDestroy
    /// can fade out that same sound.
    /// </summary>
    string curAmbientSound = string.Empty;           //当前播放的声音

    /// <summary>
    /// 绑定事件
    /// </summary>
    private void Start()
    {
        // Registers this instance with the notifier so the Observer-tagged handlers below can
        // receive events. The matching Unbind in OnDestroy must stay paired with it.
        ClientNotifier.GetInstance().Bind<SmithyBuildingController>(this);

        OnReturn = OnReturnClick;

        ContentTrans = transform.Find("Content");

        // Picks the element at list index 4, which is the fifth tab in list order and not the tab
        // found by Value 5.
        CollectionHelper.Get<TabButtonBase>(listTab, 4).LockTabChangeAction = onTabLockClick;
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<SmithyBuildingController>(this);

        SoundManager.Instance.FadeForUniqueSound(curAmbientSound, 0);
    }

    Destiny.Game.Smithy _smithyData;
    Destiny.Game.MobSource smithyMob;
    /// <summary>
    /// Tabs are matched by Value, and Initialize and RenewUI use the result of Find without a null
    /// check, so every tag they resolve needs a matching tab.
    /// </summary>
    public List<TabButtonBase> listTab;
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Initialize(params object[] vars)
    {
          
        // Sends the smithy data request before any tab is shown. The melting panel and red dots
        // are redrawn in QuerySmithyReturn when smithy log events arrive.
        QuerySmithy();

        curAmbientSound = SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SmithyAmbient, true);

        // With no arguments the tag is 1; otherwise the first argument must be a boxed int.
        // Math.Max then raises 0 or negative values to 1: vars {0} gives 1, vars {3} stays 3.
        int tag = (vars.Length <= 0) ? 1 : (int)CollectionHelper.Get<object>(vars, 0);
        tag = Math.Max(1, tag);

        // Tag 6 has no tab of its own and opens the melting tab instead. It sets openOreContent
        // when LocalCache.SmithyOreItem is non-zero, so with vars {6} and SmithyOreItem 0 only tab
        // 1 is shown, and Completed later reads the flag.
        if (tag == 6)
        {
            tag = 1;
            openOreContent = LocalCache.SmithyOreItem != 0;
        }

        // Only marks the tab as checked; the panel is switched when OnTabButtonClick sees the
        // checked tab.
        listTab.Find(t => t.Value == tag).Checked = true;

        listTab.Find(t => t.Value == 5).Locked = SystemLockHelper.IsSystemLock(SystemType.EquipReform, false);

        // Tabs 5 and 4 are hidden by global switches, and the later Reposition lays the grid out
        // again so hidden tabs leave no gap.
        UnityHelper.SetGOActive(listTab.Find(t => t.Value == 5), GlobalVar.IsEquipRemouldOpen);                  //是否装备改造开放

        UnityHelper.SetGOActive(listTab.Find(t => t.Value == 4), GlobalVar.IsEquipShopOpen);                    //是否装备商店开放

        gridTabOuter.Reposition();
    }

    public override void Completed()
    {
        base.Completed();

        //设置红点
        _refreshPoint();

        if (_smithyData == null)
        {
            QuerySmithy();
        }

        // The open-ore request is used once and then cleared, so later Completed calls do not
        // reopen the ore selection.
        if (openOreContent)
        {
            MeltingContent.RefreshDisplay(openOreContent);
            openOreContent = false;
        }

        // Refreshes forging only if that panel already exists and is active. Reading
        // ForgingContent here instead would create the panel.
        if(_forgingContent != null && _forgingContent.isActiveAndEnabled)
        {
            _forgingContent.RenewDisplay();
        }
    }

    /// <summary>
    /// Resolves the tag the same way as Initialize, but for tag 6 it refreshes the melting panel at
    /// once and leaves openOreContent set for the next Completed call.
    /// </summary>
    public override void RenewUI(params object[] vars)
    {
        base.RenewUI(vars);
        int tag = (vars.Length <= 0) ? 1 : (int)CollectionHelper.Get<object>(vars, 0);
        tag = Math.Max(1, tag);

        if (tag == 6)
        {
            tag = 1;
            openOreContent = LocalCache.SmithyOreItem != 0;
            MeltingContent.RefreshDisplay(openOreContent);
        }

        listTab.Find(t => t.Value == tag).Checked = true;
    }

    private void onTabLockClick(int value)
    {
        if (value == 5 && SystemLockHelper.IsSystemLock(SystemType.EquipReform, true))
        {
            return;
        }
    }

    /// <summary>
    /// 标签切换
    /// </summary>
    /// <param name="tab"></param>
    public void OnTabButtonClick(TabButtonBase tab)
    {
        // Acts only when the tab has become checked, so the uncheck events of the tab being left
        // are ignored.
        if (tab.Checked)
        {
            SwithContent(tab.Value);
        }
    }

    /// <summary>
    /// 内容切换
    /// </summary>
    void SwithContent(int value)
    {
        if (currentTabTag == value)
            return;

        currentTabTag = value;
        // Cases 2, 3 and 5 read lazy properties, so the first visit to those tabs creates their
        // panel. Any other value only updates currentTabTag.
        switch (value)
        {
            case 1:
                MeltingContent.RefreshDisplay(false);
                break;
            case 2:
                ForgingContent.RenewData();
                break;
            case 3:
                ReagentContent.Refresh();
                break;
            case 4:
                shopContent.InitData(ShopType.SmithyCoinMarket);
                break;
            case 5:
                ReformContent.RenewData();
                break;
            default:
                break;
        }
    }

    void OnReturnClick(GameObject go)
    {

    }

    /// <summary>
    /// 设置红点
    /// </summary>
    void _refreshPoint()
    {
        //任务获得红点
        List<SmithyReserve> list_reserve = LocalCache.Gamer.SmithyData.ReserveList;

        // Tab 1 gets a red dot when any melting reservation is complete, and tab 2 when any hero
        // needs an equipment red dot. Both Finds are null-checked, so a missing tab is skipped.
        bool hasReservedFinished = list_reserve.Has(t => t.IsComplete);
        TabButtonBase button = listTab.Find(t => t.Value == 1);
        if (button != null)
        {
            button.RefreshPoint(hasReservedFinished);
        }

        List<Hero> list_heroes = LocalCache.Gamer.HeroList;
        bool hasEquip = list_heroes.Has(t => SmithyUIHelper.IsHeroHasEquipRedPoint(t));
        button = listTab.Find(t => t.Value == 2);
        if (button != null)
        {
            button.RefreshPoint(hasEquip);
        }
    }

    bool openOreContent = false;

    SmithyDecomposeContent _reagentContent;
    public SmithyDecomposeContent ReagentContent
    {
        get
        {
            if (_reagentContent == null)
            {
                _reagentContent = UnityHelper.CreateContent<SmithyDecomposeContent>(this, "UI/Components/Smithy/SmithyDecomposeContent", ContentTrans);
                // Links the new panel to tab 3 so that tab controls its visibility. The forging
                // and reform panels are linked to tabs 2 and 5 the same way.
                listTab.Find(t => t.Value == 3).SetActivateObject(_reagentContent.gameObject);
            }
            return _reagentContent;
        }
    }

    SmithyOreContent _oreContent;
    /// <summary>
    /// 材料选择
    /// </summary>
    public SmithyOreContent OreContent
    {
        get
        {
            if (_oreContent == null)
            {
                // Not linked to any tab; it is only shown through ShowOreContent.
                _oreContent = UnityHelper.CreateContent<SmithyOreContent>(this, "UI/Components/Smithy/SmithyOreContent", ContentTrans);
            }
            return _oreContent;
        }
    }

    SmithyForgingContent _forgingContent;
    /// <summary>
    /// 强化内容
    /// </summary>
    public SmithyForgingContent ForgingContent
    {
        get
        {
            if (_forgingContent == null)
            {
                _forgingContent = UnityHelper.CreateContent<SmithyForgingContent>(this, "UI/Components/Smithy/SmithyForgingContent", ContentTrans);
                listTab.Find(t => t.Value == 2).SetActivateObject(_forgingContent.gameObject);
            }
            return _forgingContent;
        }
    }

    /// <summary>
    /// 显示添加材料符界面
    /// </summary>
    public void ShowOreContent(int queueIndex, bool isAuto = false)
    {
        UnityHelper.SetGOActive(OreContent, true);
        // QueueIndex and the callback are set before RefreshDisplay, so the refresh and any later
        // selection use the queue just requested.
        OreContent.QueueIndex = queueIndex;
        OreContent.OnSelectAction = OnOreSelectedHandler;
        OreContent.RefreshDisplay(isAuto);
    }

    /// <summary>
    /// 材料选择
    /// </summary>
    private void OnOreSelectedHandler(int itemID, int mode, int queueIndex)
    {
        // Queue index 0 stands for no queue, so the selection is dropped. Reserve expects queues 1
        // to 5.
        if (queueIndex != 0)
        {
            Reserve(queueIndex, itemID, mode);
        }
    }

    SmithyReformContent _reformContent;
    /// <summary>
    /// 装备改造内容
    /// </summary>
    public SmithyReformContent ReformContent
    {
        get
        {
            if (_reformContent == null)
            {
                _reformContent = UnityHelper.CreateContent<SmithyReformContent>(this, "UI/Components/Smithy/SmithyReformContent", ContentTrans);
                listTab.Find(t => t.Value == 5).SetActivateObject(_reformContent.gameObject);
            }
            return _reformContent;
        }
    }

    /// <summary>
    /// 请求铁匠铺数据
    /// </summary>
    public void QuerySmithy()
    {
        ClientHelper.SendRequest(this, GameRequestType.QuerySmithy);
    }

    /// <summary>
    /// 刷新商店数据
    /// </summary>
    public void RefreshShop()
    {
       
    }

    /// <summary>
    /// 购买物品
    /// </summary>
    public void BuyItem(int itemID)
    {
       
    }

    /// <summary>
    /// 强化装备
    /// </summary>
    /// <param name="heroID"></param>
    /// <param name="position"></param>
    /// <param name="times"></param>
    public void PowerUpEquip(int heroID, EquipPosition position, int times)
    {
       
    }

    /// <summary>
    /// 熔炼装备
    /// </summary>
    /// <param name="index">熔炼队列编号：1 - 5</param>
    /// <param name="itemID"></param>
    /// <param name="mode"></param>
    public void Reserve(int index, int itemID, int mode)
    {
        // The melting sound plays when the request is sent, before any server reply arrives.
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SmithyMelting, false, string.Empty);

        ClientHelper.SendRequest(this, GameRequestType.SmithyReserve, index, itemID, mode);
    }

    /// <summary>
    /// 完成熔炼
    /// </summary>
    /// <param name="index">队列编号 1-5</param>
    public void CompleteReserve(int index)
    {
       ClientHelper.SendRequest(this, GameRequestType.CompleteReserve, index);
    }

    /// <summary>
    /// 熔炼队列扩充
    /// </summary>
    /// <param name="index"></param>
    public void ExpandReserve(int index)
    {
    }

    /// <summary>
    /// 获得熔炼队列的熔炼结果
    /// </summary>
    /// <param name="index"></param>
    public void GetReserveItem(int index)
    {
        ClientHelper.SendRequest(this, GameRequestType.GetReserveItem, index);
    }

    /// <summary>
    /// 请求出售材料符
    /// </summary>
    public void SellAllReagent(List<Destiny.Game.Item> selectedItems)
    {
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SmithyDecompose, false, string.Empty);

        // Unlike the other requests, this one builds its payload by hand: the gamer id as text,
        // then the serialized passport and the serialized item list, in that order.
        ClientHelper.SendRequestData(4358,
            new List<string>() { LocalCache.Gamer.GamerID.ToString() },
            new List<byte[]>()
            {
            SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport),
            SerializationHelper.Serialize(selectedItems),
            });
    }

    /// <summary>
    /// 精炼装备
    /// </summary>
    /// <param name="heroID"></param>
    /// <param name="equipPosition"></param>
    public void Refine(int heroID, int equipPosition)
    {
        ClientHelper.SendRequest(this, GameRequestType.SmithyRefine, heroID, equipPosition);
    }

    /// <summary>
    /// 消耗精粹强化
    /// </summary>
    /// <param name="heroID"></param>
    /// <param name="targetEquip">目标装备</param>
    /// <param name="position">消耗精粹进行强化的装备位置</param>
    public void UpgradeEquip(int heroID, int targetEquip, int position)
    {
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SmithyForge, false, string.Empty);
        
        ClientHelper.SendRequest(this, GameRequestType.HeroUpgradeEquip, heroID, targetEquip, position);
    }

    #region 协议返回

    /// <summary>
    /// 查询铁匠铺返回
    /// </summary>
    [Observer(GameLogType.SmithyReserve)]
    [Observer(GameLogType.SmithyGetReserveItem)]
    [Observer(GameLogType.SmithyExpandReserve)]
    [Observer(GameLogType.SmithyQuery)]
    [Observer(GameLogType.SmithyCompleteReserve)]
    public void QuerySmithyReturn(GameEvent evt)
    {
        // Handles five smithy events. SmithyReserve is also observed by OnSmithyReserve, so a
        // single reserve event runs both handlers.
        MeltingContent.RefreshDisplay(false);

        _refreshPoint();
    }

    [Observer(GameLogType.SmithyReserve)]
    public void OnSmithyReserve(GameEvent evt)
    {
        // The work voice plays only when mobData is set.
        if(mobData != null)
             MobHelper.TriggerUniqueVoice(mobData, VoiceTriggerType.Voice_NPC_Work, 100f, null, string.Empty, "NPCWork", null, false);
    }

    /// <summary>
    /// 出售材料符返回
    /// </summary>
    [Observer(GameLogType.SmithySellReagent)]
    public void SellReagentReturn(GameEvent evt)
    {
        ReagentContent.Refresh();
    }

    /// <summary>
    /// 升阶返回
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.HeroEquipUpgrade)]
    public void HeroPositionUpgrade(GameEvent evt)
    {
        // The hero is read from event object 0 and the equipment from object 2; object 1 is not
        // read. Red dots are refreshed even when the forging panel was never created.
        var hero = evt.GetObj<Hero>(0);
        var equip = evt.GetObj<Equip>(2);
        if (_forgingContent != null)
        {
            _forgingContent.RenewHeroData(hero);

            _forgingContent.PlayForgeEffect();

            _forgingContent.TriggerRefineAndForgNovice(equip);
        }
        _refreshPoint();
    }

    /// <summary>
    /// 突破返回
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.SmithyBreakthrough)]
    [Observer(GameLogType.SmithyRefine)]
    public void RefineReturn(GameEvent evt)
    {
        var hero = evt.GetObj<Hero>(0);
        if (_forgingContent != null)
        {
            _forgingContent.RenewHeroData(hero);
        }
    }

    /// <summary>
    /// 货币变化
    /// </summary>
    /// <param name="evt"></param>
    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void GameValueChange(GameEvent evt)
    {
        // The decompose panel refreshes only while it is visible, but the forging panel refreshes
        // whenever it exists, even when hidden.
        if (_reagentContent != null && _reagentContent.isActiveAndEnabled)
        {
            _reagentContent.Refresh();
        }
        if (_forgingContent != null)
        {
            _forgingContent.RenewData();
            _forgingContent.RenewHeroData(null);
        }

        _refreshPoint();
    }

    [Observer(GameLogType.HeroEquipEnchantChoose)]
    public void HeroEquipEnchantChoose(GameEvent evt)
    {
        if (_forgingContent != null)
        {
            _forgingContent.RenewHeroData(null);
        }
    }
    #endregion

    public UIGrid gridTabOuter;
}
