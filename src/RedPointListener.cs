/*
 * Keeps a registry of red-point controls grouped by RedPointTye, and tells the matching controls
 * to recompute when observed game events arrive. Controls register and unregister themselves
 * through AddControl and RemoveControle. The Observer-tagged handlers are bound to ClientNotifier
 * in Awake, and each maps a group of events to one or more refresh routines. Most handlers merge
 * bursts of events by cancelling and rescheduling a timer of 1, so several events in quick
 * succession give one refresh. The shop, void-test, guild, reward-history and cut-in handlers
 * refresh at once instead. Refreshes that span several types first gather the controls into a new
 * list and then iterate it.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

using UnityEngine;

public class RedPointListener : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; it is set by Awake or created on demand by the getter.
    /// </summary>
    private static RedPointListener _listenerInstance;
    private Coroutine _lastPetCoroutine;
    /// <summary>
    /// Per-type registry of controls. Each list holds a control at most once, because AddControl
    /// checks for it before adding.
    /// </summary>
    Dictionary<RedPointTye, List<RedPointControl>> dicCacheControl = new Dictionary<RedPointTye, List<RedPointControl>>();

    /// <summary>
    /// Attaches a listener to the ClientListener's GameObject on first access. While ClientListener
    /// has no instance it returns null without caching anything, so callers must check for null.
    /// Adding the component runs Awake, which also stores the instance.
    /// </summary>
    public static RedPointListener Instance
    {
        get
        {
            if (_listenerInstance == null)
            {

                if (ClientListener.getInstance() == null)
                    return null;
                _listenerInstance = ClientListener.getInstance().gameObject.AddComponent<RedPointListener>();
            }

            return _listenerInstance;

        }
        set
        {
            _listenerInstance = value;
        }
    }

    private void Awake()
    {
        // This binding must be matched by the Unbind in OnDestroy, so that the notifier stops
        // calling a destroyed component.
        Instance = this;

        ClientNotifier.GetInstance().Bind<RedPointListener>(this);
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<RedPointListener>(this);
    }

    public void AddControl(RedPointControl argControl)
    {
        // Controls with type None are never stored, so they are never refreshed.
        if ((null == argControl) || (RedPointTye.None == argControl.Type))
        {
            return;
        }

        // The lookup yields null when the type has no list yet; in that case a list is created and
        // stored once for that type.
        List<RedPointControl> list = CollectionHelper.Get<RedPointTye, List<RedPointControl>>(dicCacheControl, argControl.Type, null);

        if (null == list)
        {
            list = new List<RedPointControl>();
            dicCacheControl.Add(argControl.Type, list);
        }

        // Skips duplicates, so one control is not refreshed twice for a single event.
        if (-1 != list.IndexOf(argControl))
        {
            return;
        }

        list.Add(argControl);
    }

    /// <summary>
    /// Removing a control that was never added, or whose type is None, does nothing. Lookup uses
    /// the control's current Type, so that type must match the one it was added under.
    /// </summary>
    public void RemoveControle(RedPointControl argControl)
    {
        if ((null == argControl) || (RedPointTye.None == argControl.Type))
        {
            return;
        }


        List<RedPointControl> list = CollectionHelper.Get<RedPointTye, List<RedPointControl>>(dicCacheControl, argControl.Type, null);

        if ((null == list) || (-1 == list.IndexOf(argControl)))
        {
            return;
        }

        list.Remove(argControl);
    }

    #region 英雄
    [Observer(GameLogType.HeroAdd)]
    [Observer(GameLogType.HeroGainExp)]
    [Observer(GameLogType.HeroUpgradeLifeChart)]
    [Observer(GameLogType.HeroIgnoreNoticeRenew)]
    [Observer(GameLogType.HeroLearnAbility)]
    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.HeroPositionUpgrade)]
    [Observer(GameLogType.HeroBuyAbilityPoint)]
    [Observer(GameLogType.ItemEquip)]
    [Observer(GameLogType.HeroUpgradeAbilityList)]
    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.HeroUpgradeAbility)]
    [Observer(GameLogType.HeroUpgradeRoleLevel)]
    public void OnHeroMsg(GameEvent evt)
    {
        // Cancelling and then re-adding works as a debounce. For example, HeroGainExp and
        // HeroUpgradeRoleLevel arriving together leave only one pending RefreshHero, which runs
        // once after the delay of 1 given to TimerManager.
        TimerManager.RemoveTimeOutDo(RefreshHero);
        TimerManager.AddTimeOutDo(1, RefreshHero);
    }

    private void RefreshHero()
    {
        Logger.Log("hero redpoint refresh!..........................");
        List<RedPointControl> list = CollectionHelper.Get<RedPointTye, List<RedPointControl>>(dicCacheControl, RedPointTye.HeroWhole, null);

        if (null == list)
        {
            return;
        }

        // cnt is read before the loop starts, so a control added to this list during a refresh is
        // not visited.
        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            list[i].RefreshHero();
        }
    }
    #endregion

    #region 任务
    [Observer(GameLogType.ObjectiveRenew)]
    [Observer(GameLogType.QuestCancel)]
    [Observer(GameLogType.Quest_RenewData)]
    [Observer(GameLogType.QuestAccept)]
    [Observer(GameLogType.QuestComplete)]
    public void OnQuestMsg(GameEvent evt)
    {
        // Quest events debounce two refreshes separately: the extra-button and social-apply
        // controls, and the quest region and whole controls.
        TimerManager.RemoveTimeOutDo(RefreshExtraBtns);
        TimerManager.AddTimeOutDo(1, RefreshExtraBtns);

        TimerManager.RemoveTimeOutDo(RefeshQuest);
        TimerManager.AddTimeOutDo(1, RefeshQuest);
    }

   

    #endregion

    #region 妖兽
    /// <summary>
    /// QuestComplete, DepositPay and DepositGain are also observed by other handlers, so one such
    /// event can schedule several different refreshes.
    /// </summary>
    [Observer(GameLogType.PetBagStoneRenew)]
    [Observer(GameLogType.QuestComplete)]
    [Observer(GameLogType.PetApplyStoneConfig)]
    [Observer(GameLogType.PetGainExp)]
    [Observer(GameLogType.PetStoneRenew)]
    [Observer(GameLogType.PetRedPointChange)]
    [Observer(GameLogType.PetFaithChange)]
    [Observer(GameLogType.PetFaithPointRenew)]
    [Observer(GameLogType.PetQuery)]
    [Observer(GameLogType.PetTalentRenew)]
    [Observer(GameLogType.PetCurrentSuitChange)]
    [Observer(GameLogType.PetGainNewStone)]
    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void OnPetMsg(GameEvent evt)
    {
        TimerManager.RemoveTimeOutDo(RefreshPet);
        TimerManager.AddTimeOutDo(1, RefreshPet);
    }
    private void RefreshPet()
    {
        Logger.Log("pet redpoint refresh!..........................");
        List<RedPointControl> list = CollectionHelper.Get<RedPointTye, List<RedPointControl>>(dicCacheControl, RedPointTye.Pet, null);

        if (null == list)
        {
            return;
        }

        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            list[i].RefreshPet();
        }
    }

    #endregion

    #region 一些按钮
    private void RefreshExtraBtns()
    {
        // Builds a new combined list from both types. It is empty rather than null when neither
        // type has controls.
        List<RedPointControl> list = _getControlList(RedPointTye.ExtraButton, RedPointTye.SocialApply);

        if (null == list)
        {
            return;
        }

        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {

            list[i].RefreshExtraBtns();
        }
    }
    #endregion

    #region 商店
    [Observer(GameLogType.ShopRefresh)]
    [Observer(GameLogType.ShopQuery)]
    public void OnShopQuery(GameEvent evt)
    {
        // Shop events refresh without a debounce. Both the arena-shop and void-test-shop checks
        // run on every ShopRefresh or ShopQuery.
        CheckArenaShopRefresh();
        CheckVoidTestShopRefresh();
    }

    #endregion

    #region 战斗
    [Observer(GameLogType.ArenaChallenge)]
    [Observer(GameLogType.ArenaFinishChallenge)]
    [Observer(GameLogType.ArenaReset)]
    [Observer(GameLogType.ArenaQuery)]
    public void OnArenaRefresh(GameEvent evt)
    {
        // Arena and treasure-map events share one debounced RefreshFightBtn. An arena event
        // quickly followed by a treasure-map event still gives a single refresh.
        TimerManager.RemoveTimeOutDo(RefreshFightBtn);
        TimerManager.AddTimeOutDo(1, RefreshFightBtn);
    }

    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.TreasuremapListQuery)]
    [Observer(GameLogType.ItemUseGain)]
    [Observer(GameLogType.TreasuremapQuery)]
    [Observer(GameLogType.DepositPay)]
    public void OnTreasuremapRefresh(GameEvent evt)
    {
        TimerManager.RemoveTimeOutDo(RefreshFightBtn);
        TimerManager.AddTimeOutDo(1, RefreshFightBtn);
    }
    #endregion

    #region 好友
    [Observer(GameLogType.SocialFriendAdd)]
    [Observer(GameLogType.SocialFriendPointSend)]
    [Observer(GameLogType.SocialFriendDecline)]
    [Observer(GameLogType.SocialFriendAcceptAll)]
    [Observer(GameLogType.SocialFriendRemove)]
    [Observer(GameLogType.SocialApplyClear)]
    [Observer(GameLogType.SocialFriendAccept)]
    [Observer(GameLogType.SocialFriendPointChestReward)]
    [Observer(GameLogType.SocialFriendListQuery)]
    [Observer(GameLogType.SocialFriendAlreadyAccept)]
    [Observer(GameLogType.SocialAcceptFriendPoint)]
    public void OnFriendRefresh(GameEvent evt)
    {
        TimerManager.RemoveTimeOutDo(RefreshExtraBtns);
        TimerManager.AddTimeOutDo(1, RefreshExtraBtns);
    }
    #endregion

    #region 虚空试炼
    [Observer(GameLogType.VoidTestQuery)]
    [Observer(GameLogType.VoidTestCurrentRenew)]
    public void OnVoidTestRefresh(GameEvent evt)
    {
        // Runs at once, without the timer debounce used by most other handlers.
        RefreshVoidTest();
    }
    #endregion

    #region 公会
    [Observer(GameLogType.GuildGamerDonate)]
    [Observer(GameLogType.LotteryQuery)]
    [Observer(GameLogType.LotteryRedPointNotify_Client)]
    [Observer(GameLogType.GuildWant)]
    public void OnLotteryReturn(GameEvent evt)
    {
        // Guild and lottery events refresh the association controls at once.
        RefeshAssociation();
    }
    #endregion

    #region 战报
    [Observer(GameLogType.RewardHistoryAdd)]
    public void OnRewardHistoryAdd(GameEvent evt)
    {
        RefreshFightBtn();
    }
    #endregion

    #region 组队
    [Observer(GameLogType.GameCutIn_Client)]
    public void OnGameCutIn_Client(GameEvent evt)
    {
        // A cut-in refreshes association and fight-button controls right away and cancels no
        // timer, so a debounced RefreshFightBtn that is already pending still runs later.
        RefeshAssociation();
        RefreshFightBtn();
    }
    #endregion
    private void RefeshAssociation()
    {
        List<RedPointControl> list = CollectionHelper.Get<RedPointTye, List<RedPointControl>>(dicCacheControl, RedPointTye.Association, null);

        if (null == list)
        {
            return;
        }

        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            list[i].RefeshAssociation();
        }
    }

    private void RefeshQuest()
    {
        List<RedPointControl> list = _getControlList(RedPointTye.QuestRegion, RedPointTye.QuestWhole);

        if (null == list)
        {
            return;
        }

        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {

            list[i].RefreshQuest();
        }
    }

    private void RefreshFightBtn()
    {
        // Gathers controls of eight types. Every gathered control gets both RefreshExtraBtns and
        // RefreshArena, whichever of these types it was registered under.
        List<RedPointControl> list = _getControlList(RedPointTye.FightBtn, RedPointTye.TreasureMap, RedPointTye.Arena, RedPointTye.VoidTest, RedPointTye.VoidTestShop,
            RedPointTye.ArenaShop, RedPointTye.ArenaReward, RedPointTye.ArenaWinBoxReward);

        if (null == list)
        {
            return;
        }

        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            list[i].RefreshExtraBtns();
            list[i].RefreshArena();
        }
    }

    private void RefreshVoidTest()
    {
        List<RedPointControl> list = CollectionHelper.Get<RedPointTye, List<RedPointControl>>(dicCacheControl, RedPointTye.VoidTest, null);

        if (null == list)
        {
            return;
        }

        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            list[i].RefreshVoidTest();
        }
    }

    private void CheckArenaShopRefresh()
    {
        // The arena shop check covers arena, fight-button and arena-shop controls.
        List<RedPointControl> list = _getControlList(RedPointTye.Arena, RedPointTye.FightBtn, RedPointTye.ArenaShop);

        if (null == list)
        {
            return;
        }

        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            list[i].CheckArenaShopRefresh();
        }
    }

    private void CheckVoidTestShopRefresh()
    {
        List<RedPointControl> list = _getControlList(RedPointTye.VoidTest, RedPointTye.VoidTestShop);

        if (null == list)
        {
            return;
        }

        for (int i = 0, cnt = list.Count; i < cnt; i++)
        {
            list[i].CheckVoidTestShopRefresh();
        }
    }

    /// <summary>
    /// Merges the stored lists for each given type into a new list, in argument order. Types with
    /// no list are skipped, so the result may be empty but is never null.
    /// </summary>
    private List<RedPointControl> _getControlList(params object[] args)
    {
        var _list = new List<RedPointControl>();

        for (int i = 0, cnt = args.Length; i < cnt; i++)
        {
            // The arguments arrive as boxed RedPointTye values and are unboxed here before the
            // lookup.
            RedPointTye _arg = (RedPointTye)CollectionHelper.Get<object>(args, i);

            var list = CollectionHelper.Get<RedPointTye, List<RedPointControl>>(dicCacheControl, _arg, null);

            if (null != list)
            {
                _list.AddRange(list);
            }
        }

        return _list;
    }
}
