/*
 * Drives the hero window: a hero list, a hero detail panel, and child panels (equipment,
 * attributes, comments, fetter, fashion) that are created on first use. An int state tracks how
 * deep the user has gone (1 list, 2 detail, 3 fetter, 4 fashion), and CloseEvent walks back one
 * level per call, closing the window only from the list. The request methods only send game
 * requests. The Observer-tagged handlers then refresh whichever panels already exist, testing
 * backing fields so that a refresh never creates a hidden panel. Initialize stores the window as
 * the shared Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class HeroWindowController : WindowBase
{
    #region 组件
    /// <summary>
    /// Tab 0 is the growth tab and tab 1 the group tab; Start and Prepare index this list directly,
    /// so it needs at least two entries.
    /// </summary>
    public List<TabButtonBase> listTabs;
    /// <summary>
    /// Parent for the lazily created panels; the fashion panel is the exception and is parented to
    /// this window's own transform.
    /// </summary>
    public Transform transContent;
    public HeroListContent listHeroContent;
    public HeroGroupList listGroupContent;
    #endregion

    #region 内容
    /// <summary>
    /// Navigation depth read by CloseEvent: 1 hero list, 2 detail, 3 fetter over detail, 4 fashion
    /// replacing detail. The equipment, attribute and comment panels don't set it, so CloseEvent
    /// does not unwind them.
    /// </summary>
    private int state;
    /// <summary>
    /// These backing fields stay null until the matching property is first read; handlers test the
    /// fields instead of the properties so they don't instantiate a panel just to refresh it.
    /// </summary>
    private HeroDetailContent _HeroDetailContent;
    private HeroEquipDetailContent _equipDetailContent;
    private HeroAttrDetailContent _attDetailContent;
    private CommentListContent _commentList;
    private FetterContent _fetterContent;
    private HeroFashionContent _fashionCtx;
    #endregion

    private void Start()
    {
        // Paired with the Unbind in OnDestroy, so this instance is released from the notifier when
        // the window is destroyed.
        ClientNotifier.GetInstance().Bind<HeroWindowController>(this);
        // The return button routes into CloseEvent, so each press goes back one navigation level.
        OnReturn = OnReturnClick;
        listTabs.Get(0).SetText(TranslationHelper.Translate("Msg_YX")); //养成
        listTabs.Get(1).SetText(TranslationHelper.Translate("Msg_ZH")); //组合
        listTabs.Get(1).LockTabChangeAction = onTabLockClick;
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind<HeroWindowController>(this);
    }

    private void OnEnable()
    {
        // Re-enabling the window while the detail panel is visible hides the button content again,
        // matching what OpenDetailContent does.
        if (_HeroDetailContent != null && _HeroDetailContent.gameObject.activeSelf)
        {
            WindowManager.HideButtonContent(true);
        }
    }

    private void onTabLockClick(int value)
    {
        // Only tab 1 runs the Group lock check here, passing true; Prepare calls the same check
        // with false to set the tab's Locked flag.
        if (value == 1 && SystemLockHelper.IsSystemLock(SystemType.Group, true)) return;
    }

    public override IEnumerator Prepare(params object[] vars)
    {	
        // The group tab's lock flag is set and the hero list coroutine is awaited, so the
        // obtained-hero list is filled when Prepare finishes.
        listTabs.Get(1).Locked = SystemLockHelper.IsSystemLock(SystemType.Group, false);
        yield return StartCoroutine(listHeroContent.RefreshHeroListCoroutine(0));
    }

    public override void Initialize(params object[] vars)
    {
        state = 1;
        _Instance = this;
        HeroDetailContent.SetGOActive(false);
        // vars[0] selects the entry mode: 1 opens the detail of the hero whose ID is vars[1] and
        // then its fashion panel, and 2 checks the group tab. Any other value, or no vars, leaves
        // the plain list.
        if (vars.Length > 0)
        {
            int paramType = (int)vars.Get(0);
            if (paramType == 1)
            {
                // A missing ID becomes 0; when no obtained hero matches, nothing opens and the
                // list stays shown.
                int heroID = vars.Length <= 1 ? 0 : (int)vars.Get(1);
                List<Hero_UI> cacheHeroList = listHeroContent.HeroListComponent.AllGettedHeroList;
                Hero_UI hero_ui = cacheHeroList.Find(h => h.HeroID == heroID);
                if (hero_ui != null)
                {
                    OpenDetailContent((Hero)hero_ui, paramType);
                }
            }
            else if (paramType == 2)
            {
                listTabs.Get(1).Checked = true;
            }
        }
    }
    #region OpenContent
    /// <summary>
    /// Tag 1 chains into the fashion panel once the detail panel's Open coroutine calls back, so
    /// state ends at 4; other tags leave it at 2. Example: Initialize(1, 7) opens hero 7's detail,
    /// hides the list, then shows fashion and hides the detail.
    /// </summary>
    public void OpenDetailContent(Hero hero, int tag = 0)
    {
        state = 2;
        HeroDetailContent.SetGOActive(true);
        HeroDetailContent.RenewHeroList(listHeroContent.HeroListComponent.AllGettedHeroList);
        StartCoroutine(HeroDetailContent.Open(hero, () =>
        {
            // The list is hidden only in the callback, after Open completes, so it stays visible
            // while the detail panel opens.
            listHeroContent.SetGOActive(false);
            if (tag == 1)
            {
                OpenFashionContent(hero, listHeroContent.HeroListComponent.AllGettedHeroList);
            }
        }));
        WindowManager.HideButtonContent(true);
    }

    public void OpenDetailContent(Hero_UI heroUI)
    {
        state = 2;
        HeroDetailContent.SetGOActive(true);
        // Heroes not yet obtained get the unobtained list as the detail panel's browsable list;
        // all others get the obtained list.
        if (heroUI.UIType == HeroUIType.UnGetList)
        {
            HeroDetailContent.RenewHeroList(listHeroContent.HeroListComponent.AllUngetHeroList);
        }
        else
        {
            HeroDetailContent.RenewHeroList(listHeroContent.HeroListComponent.AllGettedHeroList);
        }
        StartCoroutine(HeroDetailContent.Open2(heroUI, () =>
        {
            NGUITools.SetActive(listHeroContent.gameObject, false);
        }));
        WindowManager.HideButtonContent(true);
    }

    public void OpenHeroEquipInfoContent(Hero hero, Equip_UI equip)
    {
        // A null hero, or an equip entry without an Equip, leaves the panel untouched; a HasNew
        // status is passed to RefreshDisplay as a flag.
        if (hero == null)
            return;
        if (equip != null && equip.Equip != null)
        {
            NGUITools.SetActive(EquipDetailContent.gameObject, true);
            EquipDetailContent.RefreshDisplay(hero, equip.Equip, equip.Status == EquipStatus.HasNew);
        }
    }

    public HeroDetailContent HeroDetailContent
    {
        get
        {
            // The detail panel is instantiated from its asset path on first access and parented
            // under transContent. Local position and scale are reset so it sits at the container's
            // origin at unit scale.
            if (_HeroDetailContent == null)
            {
                var go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroDetailContent", 0f, 0f, 0f);
                go.transform.parent = transContent;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                _HeroDetailContent = go.GetComponent<HeroDetailContent>();
            }
            return _HeroDetailContent;
        }
    }

    public HeroEquipDetailContent EquipDetailContent
    {
        get
        {
            if (_equipDetailContent == null)
            {
                _equipDetailContent = UnityHelper.CreateContent<HeroEquipDetailContent>(this, "UI/Components/Hero/HeroEquipDetailContent", transContent);
            }
            return _equipDetailContent;
        }
    }

    public HeroAttrDetailContent AttDetailContent
    {
        get
        {
            if (_attDetailContent == null)
            {
                _attDetailContent = UnityHelper.CreateContent<HeroAttrDetailContent>(this, "UI/Components/Hero/HeroAttrDetailContent", transContent);
            }
            return _attDetailContent;
        }
    }

    public CommentListContent CommentList
    {
        get
        {
            if (_commentList == null)
            {
                _commentList = UnityHelper.CreateContent<CommentListContent>(this, "UI/Components/Common/CommentListContent", transContent);
            }
            return _commentList;
        }
    }

    public FetterContent FetterCtx
    {
        get
        {
            if (_fetterContent == null)
            {
                _fetterContent = UnityHelper.CreateContent<FetterContent>(this, "UI/Components/Fetter/FetterContent", transContent);
            }
            return _fetterContent;
        }
    }

    public HeroFashionContent FashionCtx
    {
        get
        {
            if (_fashionCtx == null)
            {
                // Unlike the other panels, this one is parented to the window's own transform
                // rather than to transContent.
                _fashionCtx = UnityHelper.CreateContent<HeroFashionContent>(this, "UI/Components/Hero/Fashion/HeroFashionContent", transform);
            }
            return _fashionCtx;
        }
    }

    public void OpenFetterWindow(int heroID)
    {
        // The fetter panel opens over the detail panel without hiding it, so CloseEvent from state
        // 3 only hides the fetter panel.
        state = 3;
        FetterCtx.SetGOActive(true);
        FetterCtx.RenewData(heroID);
    }

    public void OpenHeroComment(int heroID)
    {
        // State is not changed here, so CloseEvent will not hide the comment list.
        CommentList.SetGOActive(true);
        CommentList.RenewData(CommentType.Hero, heroID);
    }

    public void OpenDescContent(int type, Hero hero = null)
    {
        // Only type 4, the attribute panel, is handled; any other type does nothing.
        switch (type)
        {
            case 4:
                NGUITools.SetActive(AttDetailContent.gameObject, true);
                AttDetailContent.RenewAttribute(hero);
                break;
        }
    }
    #endregion

    #region request action
    /// <summary>
    /// The request methods below only send requests and touch no UI; the Observer handlers further
    /// down do the refreshing.
    /// </summary>
    public void HeroEquip(int heroID, int itemID)
    {
        ClientHelper.SendRequest(this, GameRequestType.HeroEquipItem, new object[] { heroID, itemID });
    }

    public void ForgeHero(int heroID)
    {
        ClientHelper.SendRequest(this, GameRequestType.HeroForge, new object[] { heroID });
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HeroCompose);
    }

    public void UpgradeLifeChart(int heroID, int lifeChartLevel)
    {
        ClientHelper.SendRequest(this, GameRequestType.HeroUpgradeLifeChart, new object[] { heroID, lifeChartLevel });
    }

    public void UpgradRoleLevel(int heroID)
    {
        ClientHelper.SendRequest(this, GameRequestType.HeroUpgradeRoleLevel, new object[] { heroID });
    }

    public void UpgradeEquipPosition(int heroID, EquipPosition position, int times)
    {
    }

    public void FeedHeroExp(int heroID, int itemID, int itemNumber)
    {
        // UseItem takes the item ID, then the count, then the hero ID, unlike the hero-first order
        // of the other requests.
        ClientHelper.SendRequest(this, GameRequestType.UseItem, new object[] { itemID, itemNumber, heroID });
    }

    [Observer(GameLogType.SmithyResetRefine)]
    [Observer(GameLogType.SmithyRefine)]
    [Observer(GameLogType.SmithyBreakthrough)]
    public void HeroRenew(GameEvent evt)
    {
        // args[0] holds the updated hero. Its list item is always renewed; the detail and
        // equipment panels are renewed only if they already exist.
        object[] args = evt.getArgs();
        Hero hero = (Hero)args[0];

        listHeroContent.HeroListComponent.RenewHeroItem(hero);
        if (_HeroDetailContent != null)
        {
            HeroDetailContent.TryRenewHero(hero);
        }

        if (_equipDetailContent != null)
        {
            _equipDetailContent.RenewData(hero);
        }
    }

    [Observer(GameLogType.HeroForge)]
    public void OnHeroForge(GameEvent evt)
    {
        var args = evt.getArgs();
        Hero hero = (Hero)args[0];
        listHeroContent.TryReneweHero(hero);

        // When a forge result arrives while the detail panel is open, CloseEvent drops back to the
        // hero list.
        if (state == 2)
        {
            CloseEvent(null);
        }
    }

    [Observer(GameLogType.HeroAdd)]
    public void OnHeroAdd(GameEvent evt)
    {
        var args = evt.getArgs();
        Hero hero = (Hero)args[0];
        listHeroContent.TryReneweHero(hero);
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HeroGain);
    }

    [Observer(GameLogType.HeroUpgradeLifeChart)]
    public void HeroLifeChartUpgrade(GameEvent evt)
    {
        var args = evt.getArgs();
        Hero hero = (Hero)args[0];
        // args[1] is the success flag. The novice trigger fires only on success, only when the
        // detail panel exists, and passes the hero's star level as text.
        bool isSuccess = (bool)args[1];

        if (_HeroDetailContent != null)
        {
            HeroDetailContent.TryRenewHero(hero);
            HeroDetailContent.RefreshAttribute();
            if (isSuccess && NoviceManager.Controller != null)
            {
                NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.HeroStarUpgrade, hero.StarLevel.ToString());
            }
        }

        listHeroContent.HeroListComponent.RenewHeroItem(hero);
    }

    [Observer(GameLogType.DepositPay)]
    [Observer(GameLogType.DepositGain)]
    public void ItemChange(GameEvent evt)
    {
        // The changed items sit at index 2 of the event args; if any of them is a hero fragment,
        // the unobtained hero list is rebuilt.
        List<Item> itemList = (List<Item>)(evt.getArgs())[2];
        //检查碎片
        if (itemList.Count > 0)
        {
            if (itemList.Has(i => i.Data.Type == ItemType.HeroFragment))
            {
                listHeroContent.RenewUngetHeroList();
            }
        }

        if (_HeroDetailContent != null)
        {
            HeroDetailContent.RefreshItemNumber(itemList);
            HeroDetailContent.RefreshGameValue();
            HeroDetailContent.RefreshAbilityContent(null);
            HeroDetailContent.RefreshStarBoard(null);
            HeroDetailContent.RefreshRoleBoard(null);
            HeroDetailContent.RefreshFoodBoard(0);
            HeroDetailContent.LockedContent.RenewHeroInfo(null);
        }
        listHeroContent.HeroListComponent.RenewHeroItem(null);
    }

    [Observer(GameLogType.HeroUpgradeRoleLevel)]
    public void HeroRoleLevelUpgrade(GameEvent evt)
    {
        // The event carries only the hero ID, so the hero is fetched again from LocalCache.Gamer
        // before refreshing.
        int heroID = (int)evt.getArgs()[0];
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);

        listHeroContent.HeroListComponent.RenewHeroItem(hero);
        if (_HeroDetailContent != null)
        {
            HeroDetailContent.TryRenewHero(hero);
            HeroDetailContent.RefreshRoleBoard(hero);
            HeroDetailContent.RefreshAttribute();
        }
    }

    [Observer(GameLogType.HeroEquipUpgrade)]
    public void OnHeroEquipUpgrade(GameEvent evt)
    {
        // The hero is at index 0 and the equipment at index 2 of this event.
        var hero = evt.GetObj<Hero>(0);
        var equip = evt.GetObj<Equip>(2);

        if (_HeroDetailContent != null)
        {
            HeroDetailContent.TryRenewHero(hero);
        }

        if (_equipDetailContent != null)
        {
            _equipDetailContent.RenewData(null);
            _equipDetailContent.OnForgeEquipSuccess();

            // Inside the equipment-panel check, the refine-and-forge novice hint fires only for
            // Rare equipment whose refine forge coin cost the gamer can already pay. The rarity
            // trigger after it fires for any rarity.
            var refineCost = SmithyUIHelper.GetRefineForgeCoinCost(equip);
            bool canRefineToForge = GamerValidateHelper.ValidateCost(LocalCache.Gamer, refineCost);
            if (canRefineToForge &&
                NoviceManager.Controller != null && equip.Data.Rarity == Rarity.Rare)
            {
                NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.FinishEquipRefineAndCanForging, equip.RefineLevel.ToString());
            }
            if (NoviceManager.Controller != null)
            {
                NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.HeroEquipItemRarity, equip.Data.Rarity.EnumToString());
            }
        }
    }

    [Observer(GameLogType.ItemEquip)]
    public void OnItemEquip(GameEvent evt)
    {
        Hero hero = evt.GetObj<Hero>(0);
        Equip equip = evt.GetObj<Equip>(1);

        if (_equipDetailContent != null)
        {
            if (NoviceManager.Controller != null)
            {
                NoviceManager.Controller.NoviceTrigger(NoviceTriggerType.HeroEquipItemRarity, equip.Data.Rarity.EnumToString());
            }
        }
    }

    [Observer(GameLogType.HeroPositionUpgrade)]
    public void HeroEquipPositoinLevelUp(GameEvent evt)
    {
    }

    [Observer(GameLogType.HeroGainExp)]
    public void HeroGainExp(GameEvent evt)
    {
        int heroID = (int)evt.getArgs()[0];
        // args[1] is the number of level-ups, and 0 means only the food board refreshes. Example:
        // 2 plays the level-up sound, refreshes attributes and abilities, passes 2 to
        // RefreshFoodBoard and triggers the level-up voice with 100.
        int levelUpTimes = (int)evt.getArgs()[1];
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);

        if (_HeroDetailContent != null)
        {
            HeroDetailContent.TryRenewHero(hero);

            if (levelUpTimes > 0)
            {
                SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HeroLevelUP);
                HeroDetailContent.RefreshAttribute();
                HeroDetailContent.RefreshAbilityContent(hero);
            }
            HeroDetailContent.RefreshFoodBoard(levelUpTimes);
        }

        listHeroContent.TryReneweHero(hero);

        if (hero != null && levelUpTimes > 0)
            MobHelper.TriggerUniqueVoice(hero.Mob, VoiceTriggerType.Voice_LevelUpVoice, 100);
    }

    [Observer(GameLogType.ItemUse)]
    public void OnUseFoodReturn(GameEvent evt)
    {
    }

    [Observer(GameLogType.ItemEquip)]
    public void HeroEquipChange(GameEvent evt)
    {
        Hero hero = (Hero)evt.getArgs()[0];
        // Index 2 may hold null; only the hero drives the refreshes below.
        Equip equip = evt.getArgs()[2] != null ? (Equip)evt.getArgs()[2] : null;

        listHeroContent.TryReneweHero(hero);

        if (_HeroDetailContent != null)
        {
            HeroDetailContent.TryRenewHero(hero);
        }

        // The equipment panel is refreshed only while it is active and enabled, not merely because
        // it exists.
        if (_equipDetailContent != null && _equipDetailContent.isActiveAndEnabled)
        {
            EquipDetailContent.RenewData(hero);
        }
    }

    [Observer(GameLogType.HeroFightingChange)]
    public void HeroFightingChange(GameEvent evt)
    {
        int heroID = (int)evt.getArgs()[0];
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);

        if (_HeroDetailContent != null)
        {
            HeroDetailContent.RenewHeroFighting(hero);
        }

        listHeroContent.HeroListComponent.RenewHeroItem(hero);
    }

    [Observer(GameLogType.GamerGainExp)]
    public void GamerGainExp(GameEvent evt)
    {
        // The gamer's level-up count is at index 5; nothing refreshes unless it is above 0 and the
        // detail panel exists.
        int levelUpTimes = evt.GetInt(5);
        if (_HeroDetailContent != null && levelUpTimes > 0)
        {
            HeroDetailContent.RefreshTabUnlock();
            HeroDetailContent.RefreshBtnStatus();
            _HeroDetailContent.RefreshAbilityContent(null);
        }
    }

    [Observer(GameLogType.HeroBuyAbilityPoint)]
    public void HeroBuyAbilityPoint(GameEvent evt)
    {
        if (_HeroDetailContent != null)
        {
            HeroDetailContent.RefreshAbilityContent(null);
        }
        listHeroContent.HeroListComponent.RenewHeroItem(null);
    }

    [Observer(GameLogType.HeroAbilityChange)]
    [Observer(GameLogType.HeroUpgradeAbilityList)]
    public void OnHeroAbilityChange(GameEvent evt)
    {
        Hero hero = evt.GetObj<Hero>(0);
        if (_HeroDetailContent != null)
        {
            HeroDetailContent.RefreshAbilityContent(hero);
        }
        listHeroContent.HeroListComponent.RenewHeroItem(null);
    }

    [Observer(GameLogType.HeroUpgradeAbility)]
    public void OnHeroAbilityUpgrade(GameEvent evt)
    {
        int heroID = (int)evt.getArgs()[0];
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        // The upgraded ability from index 1 is passed to the detail panel together with the hero.
        Ability ability = evt.GetObj<Ability>(1);
        if (_HeroDetailContent != null)
        {
            HeroDetailContent.RefreshAbilityContent(hero, ability);
        }
        listHeroContent.HeroListComponent.RenewHeroItem(null);

        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HeroAbilityUp);
    }

    [Observer(GameLogType.HeroLearnAbility)]
    public void OnHeroLearnAbility(GameEvent evt)
    {
        int heroID = (int)evt.getArgs()[0];
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        if (_HeroDetailContent != null)
        {
            HeroDetailContent.RefreshAbilityContent(hero);
        }
        listHeroContent.HeroListComponent.RenewHeroItem(null);
    }

    [Observer(GameLogType.HeroEquipEnchantChoose)]
    public void OnHeroEquipEnchant(GameEvent evt)
    {
        int heroID = (int)evt.getArgs()[0];
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        listHeroContent.HeroListComponent.RenewHeroItem(null);
        if (_HeroDetailContent != null)
        {
            HeroDetailContent.TryRenewHero(hero);
        }
    }

    [Observer(GameLogType.MoJingHeroChange)]
    public void OnMoJingHeroChange(GameEvent evt)
    {
        int heroID = (int)evt.getArgs()[0];
        Hero hero = HeroHelper.GetHero(LocalCache.Gamer, heroID, false);
        if (_HeroDetailContent != null)
        {
            HeroDetailContent.TryRenewHero(hero);
        }
    }

    [Observer(GameLogType.MoJingRenew)]
    public void OnMoJingRenew(GameEvent evt)
    {
        int position = evt.GetInt(0);
        MoJing mojing = evt.GetObj<MoJing>(1);
        if (_HeroDetailContent != null)
        {
            _HeroDetailContent.RefreshHeroEquio();
        }
    }

    [Observer(GameLogType.HeroFashionRenew)]
    public void OnFashionChange(GameEvent evt)
    {
        int heroID = evt.GetInt(0);
        int fashionID = evt.GetInt(1);

        if (_HeroDetailContent != null)
        {
            // The model is renewed before the fashion is applied on the detail panel; the list
            // item is renewed by hero and fashion ID whether or not that panel exists.
            _HeroDetailContent.BaseInfo.RenewModel();
            _HeroDetailContent.RenewFashion(heroID, fashionID);
        }
        listHeroContent.HeroListComponent.RenewHeroFashion(heroID, fashionID);
    }

    [Observer(GameLogType.HeroIgnoreNoticeRenew)]
    public void OnHeroIngoreNoticeRenew(GameEvent evt)
    {
        Hero hero = evt.GetObj<Hero>(0);
        if (_HeroDetailContent != null)
        {
            _HeroDetailContent.TryRenewHero(hero);
        }
        listHeroContent.HeroListComponent.RenewHeroItem(null);
    }
    #endregion

    public void OnReturnClick(GameObject go)
    {
        CloseEvent(null);
    }

    public void OnTabChange(TabButtonBase tab)
    {
        // Unchecking a tab also calls this, so only the newly checked tab goes on.
        if (!tab.Checked) return;
        switch (tab.Value)
        {
            case 0:
                break;
            case 1:
                break;
        }
    }

    /// <summary>
    /// Unwinds one navigation level. In state 1 the window closes. In state 2 the list is re-shown,
    /// the detail hidden and the button content restored. In state 3 the fetter panel is hidden if
    /// visible and state returns to 2. In state 4 fashion is hidden and the detail re-shown.
    /// Example: after Initialize(1, 7) the state is 4, so two presses reach the list and a third
    /// closes the window.
    /// </summary>
    public void CloseEvent(object argobject)
    {
        if (state == 1)
        {
            WindowManager.CloseWindow(windowType, true, true, true);
        }
        else if (state == 2)
        {
            state = 1;
            listHeroContent.SetGOActive(true);
            HeroDetailContent.SetGOActive(false);
            WindowManager.HideButtonContent(false);
        }
        else if (state == 3)
        {
            if (FetterCtx.isActiveAndEnabled)
            {
                FetterCtx.SetGOActive(false);
            }
            state = 2;
        }
        else if (state == 4)
        {
            state = 2;
            FashionCtx.SetGOActive(false);
            HeroDetailContent.SetGOActive(true);
        }
    }

    public void OpenFashionContent(Hero hero, List<Hero_UI> heroList)
    {
        if (hero == null)
            return;
        // State becomes 4 and the detail panel is hidden, so CloseEvent from here re-shows the
        // detail rather than the list.
        FashionCtx.SetGOActive(true);
        FashionCtx.RenewData(hero, heroList);
        state = 4;
        HeroDetailContent.SetGOActive(false);
    }

    /// <summary>
    /// Read-only view of the navigation state (1 to 4) for code outside the window.
    /// </summary>
    public int ShowType
    {
        get { return state; }
    }



    /// <summary>
    /// Backed by CacheManager rather than a field of this class, and set in Initialize; until then
    /// Instance returns whatever the cache holds.
    /// </summary>
    private static HeroWindowController _Instance
    {
        get { return CacheManager.HeroWindowController__Instance; }
        set { CacheManager.HeroWindowController__Instance = value; }
    }

    public static HeroWindowController Instance
    {
        get { return _Instance; }
    }

    /// <summary>
    /// True when the equipment, attribute or fetter panel exists and is active; the comment list
    /// and fashion panel are not counted.
    /// </summary>
    public bool HasChildContent
    {
        get
        {
            return (_equipDetailContent != null && _equipDetailContent.isActiveAndEnabled)
                || (_attDetailContent != null && _attDetailContent.isActiveAndEnabled)
                || (_fetterContent != null && _fetterContent.isActiveAndEnabled);
        }
    }
}
