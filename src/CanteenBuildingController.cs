/*
 * Hosts the canteen building screen, which has three tabs: the kitchen hearths, the meal table and
 * the canteen shop. Initialize queries canteen data when none is cached, fills the kitchen from
 * default hearth slots, checks the tab given as the first argument (0 by default) and updates the
 * red points. Checking a tab calls SwithContent, which loads content only when the tab actually
 * changes. The request methods wrap ClientHelper.SendRequest, and the kitchen content sends
 * MakeMeal, FastMeal and RewardMeal through them. The Observer-tagged methods pass the resulting
 * events back to whichever content is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Destiny.Framework;
using Destiny.Game;
using Destiny.Core;

public class CanteenBuildingController : BuildUIBase
{
    public CanteenKitchenContent KitchenContent;
    public CanteenMealContent MealContent;
    public SPShopContent shopContent;

    public Transform TabParent;
    public Transform kitchenRedpoint;
    public Transform mealRedpoint;

    private Transform contentOuter;
    /// <summary>
    /// -1 matches no tab value, so the first tab checked always loads its content.
    /// </summary>
    private int currentTabTag = -1;
    public List<TabButtonBase> listTabs = new List<TabButtonBase>();

    /// <summary>
    /// Holds the unique ambient sound handle from Completed, which OnDestroy fades out; it stays
    /// empty until Completed runs.
    /// </summary>
    private string curAmbientSound = string.Empty;

    public override void Awake()
    {
        base.Awake();

        ClientNotifier.GetInstance().Bind<CanteenBuildingController>(this);

        contentOuter = this.transform.Find("Content");

        // Any bubble removal triggers a recheck of both tab red points.
        NotifyManager.Instance.AddAction(NotifyType.Remove_Bubble, onRemoveNotify);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<CanteenBuildingController>(this);
        NotifyManager.Instance.RemoveAction(NotifyType.Remove_Bubble, onRemoveNotify);

        SoundManager.Instance.FadeForUniqueSound(curAmbientSound, 0);
    }

    public override void Initialize(params object[] vars)
    {
        // The query is sent only when nothing is cached; the kitchen is still filled straight away
        // from LocalCache, and the CanteenQuery observer refreshes it when the reply arrives.
        if (!LocalCache.Gamer.CanteenData.HasData)
        {
            QueryCanteenData();
        }

        KitchenContent.InitData();

        base.Initialize(vars);

        // The tag must be a boxed int; with no arguments the kitchen tab (0) is checked, and a tag
        // matching no tab makes Find return null, so setting Checked throws.
        int tag = vars.Length > 0 ? (int)vars.Get<object>(0) : 0;
        listTabs.Find(t => t.Value == tag).Checked = true;

        checkRedPoint();

        // The shop tab is taken by list position 2, not by value, and is hidden unless the canteen
        // shop is open; the grid is repositioned afterwards so the visible tabs close up.
        UnityHelper.SetGOActive(listTabs.Get<TabButtonBase>(2), GlobalVar.IsCanteenShopOpen);

        TabParent.GetComponent<UIGrid>().Reposition();
    }

    public override void Completed()
    {
        base.Completed();

        // 播放音效
        curAmbientSound = SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.CanteenAmbient);

        // Once the window has finished opening, the meal table is refreshed again if that tab is
        // showing.
        if (MealContent.isActiveAndEnabled)
        {
            MealContent.RenewDisplay();
        }
    }

    public override void RenewUI(params object[] vars)
    {
        base.RenewUI(vars);

        int tag = vars.Length > 0 ? (int)vars.Get<object>(0) : 0;
        // An already built window switches tabs the same way; picking the tab that is already
        // current does nothing because SwithContent skips an unchanged tag.
        listTabs.Find(t => t.Value == tag).Checked = true;
    }


    public void OnTabButtonClick(TabButtonBase _tab)
    {
        UIToggle _toggle = _tab.GetComponent<UIToggle>();
        // Tabs report both checking and unchecking; only the newly checked tab switches
        // content.
        if (!_tab.Checked)
        {
            return;
        }
        SwithContent(_tab.Value, _toggle);
    }

    public void Kitchen()
    {
        listTabs.Find(t => t.Value == 0).Checked = true;
    }

    private void SwithContent(int value, UIToggle _toggle)
    {
        // 相同的不需要
        if (currentTabTag == value)
        {
            return;
        }

        // The tag is recorded before loading, so re-checking the current tab never reloads it;
        // later updates to that tab come only from the observers.
        currentTabTag = value;

        // 生成界面
        switch (value)
        {
            case 0:
                // 厨房
                KitchenContent.RenewData();
                break;
            case 1:
                // 膳食台
                MealContent.RefreshDisplay();
                break;
            case 2:
                // The shop content loads its own data for the canteen shop type.
                shopContent.InitData(ShopType.Canteen);
                break;
            default:
                break;
        }
    }

    public void QueryCanteenData()
    {
        ClientHelper.SendRequest(this, GameRequestType.CanteenQuery);
    }

    public void MealActive(int mealID)
    {
    }

    public void MealEat(int mealID)
    {
        ClientHelper.SendRequest(this, GameRequestType.EatMeal, mealID);
        // 触发声音
        Formation formation = FormationHelper.GetFormation(LocalCache.Gamer, FormationType.Normal);
        // Picks a random hero from the normal formation, or from all owned heroes when there is
        // none; the voice plays only if a hero was found.
        Hero hero = formation == null ? LinqHelper.Random<Hero>(LocalCache.Gamer.HeroList) : LinqHelper.Random<Hero>(HeroHelper.GetHeroList(LocalCache.Gamer, formation.HeroList, false, false));
        if (hero != null)
        {
            MobHelper.TriggerUniqueVoice(hero.Mob, VoiceTriggerType.Voice_TakeFood, 100, null, string.Empty, "Hero_Detail");
        }
    }

    public void QueryShop(int shopID)
    {
        // 请求数据   
        ClientHelper.SendRequest(this, GameRequestType.ShopQuery, shopID);
    }

    public void RefreshShop(int shopID)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopRefresh, shopID);
    }

    public void BuyItem(int shopID, int itemIndex)
    {
        ClientHelper.SendRequest(this, GameRequestType.ShopBuy, shopID, itemIndex);
    }

    public void MakeMeal(int index, int mealID)
    {
        ClientHelper.SendRequest(this, GameRequestType.MakeMeal, index, mealID);
    }


    public void RewardMeal(int index)
    {
        ClientHelper.SendRequest(this, GameRequestType.RewardMeal, index);
    }

    public void FastMeal(int index)
    {
        ClientHelper.SendRequest(this, GameRequestType.FastMeal, index);
    }

    public void UnlockHearth(int index)
    {

    }

    #region Process Observer

    [Observer(GameLogType.CanteenQuery)]
    public void OnCanteenQuery(GameEvent evt)
    {
        // kitchen
        if (KitchenContent.isActiveAndEnabled)
        {
            // Only active contents refresh; a hidden tab picks up new data when it is next
            // selected.
            KitchenContent.RenewData();
        }
        // meal
        if (MealContent.isActiveAndEnabled)
        {
            MealContent.RefreshDisplay();
        }
    }

    [Observer(GameLogType.MealRenew)]
    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.MealActive)]
    [Observer(GameLogType.CanteenRecipeAdd)]
    [Observer(GameLogType.MealEat)]
    public void OnMealResponse(GameEvent evt)
    {
        if (MealContent.isActiveAndEnabled)
        {
            MealContent.RefreshDisplay();
        }
    }

    [Observer(GameLogType.CanteenHearthRenew)]
    [Observer(GameLogType.CanteenExpandQueue)]
    [Observer(GameLogType.CanteenHearthComplete)]
    [Observer(GameLogType.CanteenMakeMeal)]
    public void OnCanteenResponse(GameEvent evt)
    {
        // The hearth is the event's first object, and the kitchen updates only the item with that
        // hearth's index, or every item when it is null.
        CanteenHearth _hearth = evt.GetObj<CanteenHearth>(0);
        if (KitchenContent.isActiveAndEnabled)
        {
            KitchenContent.RenewData(_hearth);
        }
    }


    [Observer(GameLogType.CanteenMakeMeal)]
    public void OnMakeMeal(GameEvent evt)
    {
        // mobData comes from BuildUIBase; while it is set, every MakeMeal event plays the NPC work
        // voice.
        if (mobData != null)
        {
            MobHelper.TriggerUniqueVoice(mobData, VoiceTriggerType.Voice_NPC_Work, 100, null, string.Empty, "NPCWork");
        }
    }

    #endregion

    #region Red Point

    private void onRemoveNotify(NotifyType type, object obj)
    {
        checkRedPoint();
    }

    private void checkRedPoint()
    {
        bool hasPoint;
        hasPoint = BubbleManager.Instance.CheckNotify(NotifyType.Canteen_Kitchen);
        // Red points are shown or hidden by scaling to zero rather than by deactivating them.
        kitchenRedpoint.localScale = !hasPoint ? Vector3.zero : Vector3.one;
        hasPoint = BubbleManager.Instance.CheckNotify(NotifyType.Canteen_Meal);
        mealRedpoint.localScale = !hasPoint ? Vector3.zero : Vector3.one;
    }

    #endregion
}
