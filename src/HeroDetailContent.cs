/*
 * Drives a hero detail panel that shows one hero at a time, keeping `currentHero` (the list's UI
 * wrapper) and `displayHero` (the hero model). Open, Open2 and SetHeroData store the hero and then
 * run SetHeroData_Coroutine, which spreads the refresh over several frames. It fills base and
 * detail info, then shows either the locked layout for unowned heroes or the selected tab, then
 * refreshes boards, red points and the notice toggles. Sub-panels are created lazily by properties
 * from prefab paths, so refresh methods test the backing fields first to avoid creating panels
 * just to update them. Other code pushes changes through the Renew/Refresh methods, and the arrow
 * buttons cycle through the list given by RenewHeroList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Destiny.Game;
using Destiny.Framework;

public class HeroDetailContent : EffectAnimator
{
    /// <summary>
    /// Set true in OnEnable and false in OnDisable, so other code can ask whether the panel is
    /// showing without holding a reference to it.
    /// </summary>
    public static bool IsDisplay;

    #region Property
    private HeroWindowController _heroWindowController;
    /// <summary>
    /// Tab and board renewals that take a Hero_UI read this; TryRenewHero and RenewHeroFighting
    /// also swap its Hero, while the Refresh*Board methods replace only displayHero.
    /// </summary>
    private Hero_UI currentHero;
    private Hero displayHero;
    /// <summary>
    /// Null until a hero has been opened.
    /// </summary>
    public Hero MHero { get { return currentHero == null ? null : currentHero.Hero; } }

    #region Components

    //Content
    public HeroBaseInfo BaseInfo;
    public HeroDetailInfo DetailInfo;
    public HeroLockedInfo LockedContent;

    public Transform TabBtnRoot;
    public Transform TabContentRoot;
    public Transform BaseContentOuter;

    public GameObject BaseTabObj;

    public GameObject BtnAbilityLocked;
    public GameObject BtnTanlentLockd;

    public GameObject BtnLeftSlider;
    public GameObject BtnRightSlider;
    public GameObject FoodBtn;
    public ButtonBase btnFashion;

    public RedPointControl RedPointAbility;
    public RedPointControl RedPointSummary;
    public RedPointControl RedPointMojing;

    public GameObject resetObj;
    #endregion

    #region List TabButton
    /// <summary>
    /// Indexed by the hero's IgnoreNotice converted with ToInt, so the list needs an entry for
    /// every converted value; OnToggleChange sends the checked entry's Value.
    /// </summary>
    public List<TabButtonBase> listResetTabs;
    /// <summary>
    /// Tab Values 0 to 3 select summary, ability, mojing and detail in refreshTablContent;
    /// RefreshTabUnlock locks Value 1 and 2 by system unlock state.
    /// </summary>
    public List<TabButtonBase> listTabs = new List<TabButtonBase>();

    /// <summary>
    /// Must be supplied through RenewHeroList before a hero is shown or switched, because
    /// SetHeroData_Coroutine and SwitchHero search it.
    /// </summary>
    private List<Hero_UI> _currentListHero;//当前的英雄列表，用于滑动
    /// <summary>
    /// Starts at 0 (summary) and survives hero switches, so the next hero opens on the same tab.
    /// </summary>
    private int currentTab;
    #endregion

    #region Data
    private Color grayColor;
    /// <summary>
    /// Hero whose appearance voice last played; cleared in OnDisable so reopening the same hero
    /// plays it again.
    /// </summary>
    private int mHeroID;

    /// <summary>
    /// Backing fields of the lazy properties below: null means the panel was never created.
    /// </summary>
    private HeroStoryBoard _storyBoard;
    private HeroAbilityBoard _abilityBoard;
    private HeroFeatureBoard _featureBoard;
    private HeroAttributeRedardBoard _attributeDetailBoard;
    private AbilityTabContent _abilityContent;
    private SummaryTabContent _summaryContent;
    private DetailTabContent _detailContent;
    private HeroEatFoodContent _heroEatFoodCtx;
    private MoJingTabContent _mojingContent;
    #endregion

    #region Idle

    private List<int> _tabForceRenewTable = new List<int>();
    /// <summary>
    /// Short idle voices played since the last long one; onIdleCheck resets it.
    /// </summary>
    private int shortVoiceTimes;
    /// <summary>
    /// Cleared by SwitchHero and set again only at the end of SetHeroData_Coroutine, so arrow
    /// clicks during a multi-frame load are ignored.
    /// </summary>
    private bool bCanSwitchHero = true;

    #endregion
    #endregion
    #region Init
    protected override void Awake()
    {
        base.Awake();
        grayColor = UIHelper.CreateColor(this, 100, 100, 100, 255);
    }

    void Start()
    {
        InitListener();
        // The controller is found by scene search; the fashion button and the food popup depend on
        // it.
        _heroWindowController = UnityEngine.Object.FindObjectOfType<HeroWindowController>();
    }

    private void InitListener()
    {
        UIEventListener.Get(BtnLeftSlider).onClick = OnLeftClick;
        UIEventListener.Get(BtnRightSlider).onClick = OnRightClick;
        UIEventListener.Get(FoodBtn).onClick = OnFoodClick;
        UIEventListener.Get(btnFashion.gameObject).onClick = onFashionClick;
        UIEventListener.Get(BtnAbilityLocked).onClick = OnAbilityLockedClick;
        UIEventListener.Get(BtnTanlentLockd).onClick = OnTanlentLockedClick;
        // Applies the tab lock state once at start; later changes come through the public
        // RefreshTabUnlock.
        RefreshTabUnlock();
        RefreshBtnStatus();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Towers stay hidden while the panel is visible and are shown again in OnDisable.
        TowerManager.HideTower(true);
        LocalCache.WinType = InterfaceType.HeroDetailContent;
        IsDisplay = true;
        // Schedules onIdleCheck with 5 * 4 = 20 in TimerManager's units; OnDisable removes the
        // same callback.
        TimerManager.AddTask(5 * 4, onIdleCheck);
    }
    protected override void OnDisable()
    {
        LocalCache.WinType = InterfaceType.None;
        base.OnDisable();
        TowerManager.HideTower(false);
        IsDisplay = false;
        // Reset so the appearance voice plays again on the next open, even for the same hero.
        mHeroID = 0;
        // Checks the field rather than the property so a popup that was never built is not created
        // just to hide it.
        if(_heroEatFoodCtx != null)
            NGUITools.SetActive(_heroEatFoodCtx.gameObject, false);
        TimerManager.RemoveTask(onIdleCheck);
    }
    #endregion

    #region Open
    /// <summary>
    /// Converts the model with ToUIData and always resets to the owned layout (type 1). The
    /// caller's onEnd runs only after the whole data coroutine has finished, and it is skipped when
    /// the hero is null.
    /// </summary>
    public IEnumerator Open(Hero hero, System.Action onEnd)
    {
        if (hero == null) 
        {
            yield break; 
        }
        currentHero = (Hero_UI)hero.ToUIData();
        displayHero = hero;
        Reset(1);
        yield return StartCoroutine(SetHeroData_Coroutine(currentHero));
        if (onEnd != null)
        {
            onEnd();
        }
        yield return null;
    }
    public IEnumerator Open2(Hero_UI heroUI, System.Action onEnd)
    {
        currentHero = heroUI;
        displayHero = heroUI.Hero;
        // Unowned heroes (UnGetList) get reset type 2, which hides the tab bar and the detail info
        // before the locked layout is shown.
        Reset(heroUI.UIType == HeroUIType.UnGetList ? 2 : 1);
        yield return StartCoroutine(SetHeroData_Coroutine(heroUI));
        // The appearance voice plays only after the data is loaded and only when the hero ID
        // differs from the last one voiced.
        if (mHeroID != heroUI.HeroID)
        {
            mHeroID = heroUI.HeroID;
            MobHelper.TriggerUniqueVoice(heroUI.Hero.Mob, VoiceTriggerType.Voice_Appearance, 100, null, string.Empty, "Hero_Detail");
        }
        if (onEnd != null)
        {
            onEnd();
        }
        yield return null;
    }
    #endregion

    #region RefreshContent

    //1 续传英雄
    public void TryRenewHero(Hero hero)
    {
        // Updates meant for any hero other than the displayed one are ignored.
        if (hero == null || displayHero == null || hero.HeroID != displayHero.HeroID)
        {
            return;
        }
        // Both references are replaced so later board refreshes read the new model.
        currentHero.Hero = hero;
        displayHero = hero;
        BaseInfo.RenewHeroBaseInfo(displayHero, HeroUIType.Normal);
        DetailInfo.RenewDetailInfo(displayHero);
        RedPointAbility.RefreshHeroAbility(displayHero);
        RedPointSummary.RefreshHeroSummary(displayHero);
    }

    //2 刷新战力
    public void RenewHeroFighting(Hero hero)
    {
        // Unlike TryRenewHero, this also ignores updates while the panel's GameObject is inactive.
        if (hero == null || displayHero == null || !NGUITools.GetActive(gameObject) || hero.HeroID != displayHero.HeroID)
        {
            return;
        }
        currentHero.Hero = hero;
        displayHero = hero;
        // Only the fighting text is rewritten; no full detail refresh is done.
        DetailInfo.TxtFighting.text = hero.Fighting.ToString();
    }

    //3 续传英雄列表
    public void RenewHeroList(List<Hero_UI> listHero)
    {
        // Stores the caller's list reference; switching and the fashion window read it directly.
        _currentListHero = listHero;
    }

    //4 续传物品变化
    public void RefreshItemNumber(List<Item> itemChange)
    {
        if (displayHero == null)
            return;
        RedPointAbility.RefreshHeroAbility(displayHero);
        RedPointSummary.RefreshHeroSummary(displayHero);
        // The field is tested so the summary tab is not created just to receive item counts.
        if (_summaryContent != null)
        {
            SummaryContent.RefreshItemNumber(itemChange);
        }
    }

    //5 续传游戏属性变化
    public void RefreshGameValue()
    {
        if (displayHero == null)
            return;
        RedPointAbility.RefreshHeroAbility(displayHero);
        RedPointSummary.RefreshHeroSummary(displayHero);
        DetailInfo.RenewDetailInfo(displayHero);
        // Refreshes only the panels that already exist and are active.
        RenewBoardData();
    }

    //6 刷新英雄装备
    public void RefreshHeroEquio()
    {
        if (displayHero == null)
            return;
        DetailInfo.RenewDetailInfo(displayHero);
    }

    //7 刷新装备属性
    public void RefreshAttribute()
    {
        if (_summaryContent != null)
        {
            _summaryContent.RefreshAttribute(displayHero);
        }
    }

    //8 刷新分页解锁
    public void RefreshTabUnlock()
    {
        // Value 1 follows the HeroAbility lock, Value 2 the HeroMojing lock, and any other tab is
        // always unlocked.
        for (int i = 0; i < listTabs.Count; i++)
        {
            TabButtonBase tb = listTabs.Get(i);
            if (tb.Value == 1) tb.Locked = SystemLockHelper.IsSystemLock(SystemType.HeroAbility, false);
            else if (tb.Value == 2) tb.Locked = SystemLockHelper.IsSystemLock(SystemType.HeroMojing, false);
            else tb.Locked = false;
        }
    }

    //9 刷新按钮显示状态
    public void RefreshBtnStatus()
    {

    }
    #endregion

    #region RefreshAll
    //刷新整个版面内容
    public void RenewBoardData()
    {
        // Each panel is tested through its backing field before the property is read, so nothing
        // is instantiated, and through isActiveAndEnabled so hidden panels skip work. Detail,
        // feature and ability boards take currentHero; the others take displayHero.
        if (_abilityContent != null && AbilityContent.isActiveAndEnabled)
        {
            _abilityContent.RenewAblityContent(displayHero, null, false);
        }
        if (_detailContent != null && DetailContent.isActiveAndEnabled)
        {
            _detailContent.RenewData(currentHero);
        }
        if (_summaryContent != null && SummaryContent.isActiveAndEnabled)
        {
            _summaryContent.RenewData(displayHero);
        }
        if (_featureBoard != null && FeatureBoard.isActiveAndEnabled)
        {
            _featureBoard.RenewFeatureData(currentHero);
        }
        if (_storyBoard != null && StoryBoard.isActiveAndEnabled)
        {
            _storyBoard.RenewHeroStory(displayHero);
        }
        if (_abilityBoard != null && AbilityBoard.isActiveAndEnabled)
        {
            _abilityBoard.RenewAblityContent(currentHero);
        }
    }

    //刷新技能
    public void RefreshAbilityContent(Hero hero = null, Ability ability = null)
    {
        // A hero is adopted only when its ID matches the displayed one; otherwise the current
        // model is kept.
        if (hero != null && displayHero != null && hero.HeroID == displayHero.HeroID)
        {
            displayHero = hero;
        }
        if (displayHero == null)
            return;
        // Unlike RenewBoardData, the ability tab is refreshed whenever it exists, even when
        // hidden, and the given ability is passed through.
        if (_abilityContent != null)
        {

            _abilityContent.RenewAblityContent(displayHero, ability,false);
        }
        RedPointAbility.RefreshHeroAbility(displayHero);
        RedPointSummary.RefreshHeroSummary(displayHero);
    }

    //刷新详情内容
    public void RefreshDetailContent(Hero hero = null)
    {
        if (hero != null && displayHero != null && hero.HeroID == displayHero.HeroID)
        {
            displayHero = hero;
        }

        if (_detailContent != null && DetailContent.isActiveAndEnabled)
        {
            _detailContent.RenewData(currentHero);
        }
    }

    //刷新角色信息
    public void RefreshRoleBoard(Hero hero = null)
    {
        if (hero != null && displayHero != null && hero.HeroID == displayHero.HeroID)
        {
            displayHero = hero;
        }
    }

    //刷新星级
    public void RefreshStarBoard(Hero hero = null)
    {
        if (hero != null && displayHero != null && hero.HeroID == displayHero.HeroID)
        {
            displayHero = hero;
        }
        if (_summaryContent != null)
        {

            // The star board is reached through the summary tab and is updated even while that tab
            // is hidden.
            _summaryContent.StarBoard.RenewHeroLife(displayHero);
        }
    }

    //刷新英雄档案
    public void RefreshFeartureBoard(Hero hero = null)
    {
        if (hero != null && displayHero != null && hero.HeroID == displayHero.HeroID)
        {
            displayHero = hero;
        }
        if (_featureBoard != null && FeatureBoard.isActiveAndEnabled)
        {
            _featureBoard.RenewFeatureData(currentHero);
        }
    }

    //刷新英雄进餐界面
    public void RefreshFoodBoard(int increaseLevel = 0)
    {
        if (_heroEatFoodCtx != null)
        {
            _heroEatFoodCtx.RefreshFoodList();
        }
        // Turning the effect off and on restarts it; with increaseLevel 0 only the food list is
        // refreshed.
        if (BaseInfo.LevelupEffect != null && increaseLevel > 0)
        {
            BaseInfo.LevelupEffect.SetActive(false);
            BaseInfo.LevelupEffect.SetActive(true);
        }
    }

    //刷新时装状态
    public void RenewFashion(int heroID, int fashionID)
    {
        if (displayHero != null && displayHero.HeroID == heroID)
        {
            // Only the model's FashionID changes; the fashion button sprite is not touched here.
            displayHero.FashionID = fashionID;
        }
    }
    #endregion

    #region SetData
    //设置英雄数据
    public void SetHeroData(Hero_UI heroui)
    {
        // Entry point used by SwitchHero. The coroutine is started without waiting, so the red
        // points are updated now and again when the coroutine finishes. Unlike Open2, the voice
        // plays before the content is loaded.
        if (heroui == null) 
            return;
        currentHero = heroui;
        displayHero = heroui.Hero;        
        if (mHeroID != heroui.HeroID)
        {
            mHeroID = heroui.HeroID;
            MobHelper.TriggerUniqueVoice(heroui.Hero.Mob, VoiceTriggerType.Voice_Appearance, 100, null, string.Empty, "Hero_Detail");
        }
        StartCoroutine(SetHeroData_Coroutine(heroui));
        RedPointAbility.RefreshHeroAbility(displayHero);
        RedPointSummary.RefreshHeroSummary(displayHero);
    }
    #endregion

    #region Content Controller

    //设置内容 
    private IEnumerator SetHeroData_Coroutine(Hero_UI heroUI)
    {
        //设置数据
        int heroIndex = _currentListHero.FindIndex(h => h.HeroID == heroUI.HeroID);
        // Each stage is followed by `yield return null`, so the work is spread over four frames.
        BaseInfo.RenewHeroData(heroUI.Hero, heroUI.UIType);
        yield return null;
        DetailInfo.RenewDetailInfo(heroUI.Hero);
        yield return null;

        //当前页面
        if (heroUI.UIType == HeroUIType.UnGetList)
        {
            // The locked layout is used for unowned heroes; refreshTablContent would return early
            // for them anyway.
            ShowUnlockContent();
        }
        else
        {
            refreshTablContent(currentTab);
        }

        yield return null;

        //根据临时内容登记数据更新一遍数据
        RenewBoardData();
        renewFashionStatus(displayHero);
        RedPointAbility.RefreshHeroAbility(displayHero);
        RedPointSummary.RefreshHeroSummary(displayHero);
        yield return null;

        //设置检视状态
        listResetTabs.ForEach(t => t.Checked = false);
        // Clears every toggle and checks the one matching the hero's saved flag; OnToggleChange
        // receives these changes but skips unchecked ones.
        listResetTabs.Get(heroUI.Hero.IgnoreNotice.ToInt()).Checked = true;
        // Re-enables arrow switching only now that the whole load has finished.
        bCanSwitchHero = true;
    }

    private void renewFashionStatus(Hero hero)
    {
        if (hero == null) return;
        // Picks the male or female fashion button sprite from the hero's gender.
        btnFashion.SetSprite(hero.Data.Gender == Gender.Male ? "btn_fashion_m" : "btn_fashion_fm");
    }

        #region 按类装载
        /// <summary>
        /// Waits two frames so newly activated boards are laid out before the table under
        /// BaseContentOuter is repositioned.
        /// </summary>
        private IEnumerator yieldToReposition()
        {
            yield return 0;
            yield return 0;
            UnityHelper.RepositionUITable(BaseContentOuter.gameObject);
        }

        /// <summary>
        /// Locked layout for an unowned hero: it shows the base tab and the locked info, creates or
        /// activates the four boards under BaseContentOuter, then repositions them two frames
        /// later.
        /// </summary>
        private void ShowUnlockContent()
        {
            UnityHelper.SetGOActive(BaseTabObj, true);
            UnityHelper.SetGOActive(LockedContent, true);
            LockedContent.RenewHeroInfo(currentHero);
            ShowAttDetailBoard();
            ShowAbiltiyBoard();
            ShowStoryBoard();
            ShowFeatureBoard();
            StartCoroutine(yieldToReposition());
        }

        //显示技能版面 
        private void ShowAbiltiyBoard()
        {
            UnityHelper.SetGOActive(AbilityBoard, true);
            AbilityBoard.RenewAblityContent(currentHero);
        }

        //显示英雄详情
        private void ShowHeroDetailTab()
        {
            // The reset object shows only when the player owns at least 6 heroes: 5 hides it, 6
            // shows it.
            UnityHelper.SetGOActive(resetObj, GetHeroNumber >= 6);
            UnityHelper.SetGOActive(DetailContent, true);
            DetailContent.RenewData(currentHero);
        }

        //显示技能介绍
        private void ShowAbilityTab()
        {
            UnityHelper.SetGOActive(resetObj, GetHeroNumber >= 6);
            UnityHelper.SetGOActive(AbilityContent, true);
            AbilityContent.RenewAblityContent(displayHero, null, true);
        }

        //显示摘要
        public void ShowSummayTab()
        {
            UnityHelper.SetGOActive(resetObj, GetHeroNumber >= 6);
            UnityHelper.SetGOActive(SummaryContent, true);
            SummaryContent.RenewData(displayHero);
        }

        private void showMojingTab()
        {
            // The mojing tab resets its own tabs before loading data, and it hides the reset
            // object whatever the hero count.
            UnityHelper.SetGOActive(MojingContent, true);
            MojingContent.RenewTabs();
            MojingContent.RenewData(displayHero, MoJingConfigType.Normal);
            UnityHelper.SetGOActive(resetObj, false);
        }

        //显示故事版面
        private void ShowStoryBoard()
        {
            UnityHelper.SetGOActive(StoryBoard, true);
            StoryBoard.RenewHeroStory(displayHero);
        }

        //显示档案版面
        private void ShowFeatureBoard()
        {
            UnityHelper.SetGOActive(FeatureBoard, true);
            FeatureBoard.RenewFeatureData(currentHero);
        }

        //显示属性版棉
        private void ShowAttDetailBoard()
        {
            UnityHelper.SetGOActive(AttDetailBoard, true);
            AttDetailBoard.RenewAttributeDetail(currentHero);
        }

        //重置
        private void Reset(int type = 1)
        {
            if (type == 1)
            {
                UnityHelper.SetGOActive(BaseTabObj, false);
                UnityHelper.SetGOActive(LockedContent, false);

                UnityHelper.SetGOActive(resetObj, GetHeroNumber >= 6);
            }
            else
            {
                UnityHelper.SetGOActive(resetObj, false);
                UnityHelper.SetGOActive(DetailInfo, false);
                UnityHelper.SetGOActive(BaseTabObj, false);
                UnityHelper.SetGOActive(TabBtnRoot.gameObject, false);
                if (_summaryContent != null)
                {
                    UnityHelper.SetGOActive(SummaryContent, false);
                }
                if (_abilityContent != null)
                {
                    UnityHelper.SetGOActive(AbilityContent, false);
                }
                if (_detailContent != null)
                {
                    UnityHelper.SetGOActive(DetailContent, false);
                }
                if (_mojingContent != null)
                {
                    UnityHelper.SetGOActive(_mojingContent, false);
                }
            }

        }
        #endregion

    #endregion
    #region Interface
    public void TabForceRenew(int tag)
    {
        if (_tabForceRenewTable.IndexOf(tag) < 0)
        {
            _tabForceRenewTable.Add(tag);
        }
    }
    #endregion

    #region Click
    private void OnLeftClick(GameObject go)
    {
        // -1 moves to the previous hero in the list, 1 to the next.
        SwitchHero(-1);
    }

    private void OnRightClick(GameObject go)
    {
        SwitchHero(1);
    }

    private void OnFoodClick(GameObject go)
    {
        // Toggles the food popup; when opening, it hands over the displayed hero and the level
        // text and exp progress widgets from DetailInfo.
        if (HeroUseFoodContent.isActiveAndEnabled)
        {
            NGUITools.SetActive(HeroUseFoodContent.gameObject, false);
        }
        else
        {
            HeroUseFoodContent.SetData(displayHero, DetailInfo.ProgressExp,DetailInfo.TxtLevel);
            NGUITools.SetActive(HeroUseFoodContent.gameObject, true);
        }
    }

    public void OnTabBtnClick(TabButtonBase tab)
    {
        // Tabs raise events both when checked and when unchecked; only the newly checked one is
        // handled, and it becomes the remembered tab.
        if (tab.Checked)
        { 
            currentTab = tab.Value;
            Reset();
            refreshTablContent(tab.Value);
        }
    }

    private void refreshTablContent(int tabVal)
    {
        // Unowned heroes have no tabs, so their locked layout is left untouched.
        if (currentHero != null && currentHero.UIType == HeroUIType.UnGetList)
        {
            return;
        }

        // All created tab contents are hidden first, then the chosen one is shown; values outside
        // 0 to 3 leave every tab hidden.
        NGUITools.SetActive(TabBtnRoot.gameObject, true);
        NGUITools.SetActive(DetailInfo.gameObject, true);
        if (_summaryContent != null)
        {
            UnityHelper.SetGOActive(SummaryContent, false);
        }
        if (_detailContent != null)
        {
            UnityHelper.SetGOActive(DetailContent, false);
        }
        if (_abilityContent != null)
        {
            UnityHelper.SetGOActive(AbilityContent, false);
        }
        if (_mojingContent != null)
        {
            UnityHelper.SetGOActive(_mojingContent, false);
        }

        switch (tabVal)
        {
            case 0:
                ShowSummayTab();
                break;
            case 1:
                ShowAbilityTab();
                break;
            case 2:
                showMojingTab();
                break;
            case 3:
                ShowHeroDetailTab();
                break;
        }
    }

    // -1 上一个 1 下一个
    private void SwitchHero(int direction)
    {
        if (!bCanSwitchHero) return;
        bCanSwitchHero = false;
        // Wraps at both ends: with 5 heroes, index 0 and -1 gives -1, which becomes 4; index 4 and
        // +1 gives 5, which becomes 0. With one hero the next index equals the current one, so
        // nothing is switched.
        int currentIndex = _currentListHero.FindIndex(t => t.HeroID == currentHero.HeroID);
        int nextIndex = direction == -1 ? (currentIndex - 1) : (currentIndex + 1);
        int maxCount = _currentListHero.Count;
        nextIndex = nextIndex >= 0 ? nextIndex : maxCount - 1;
        nextIndex = nextIndex < maxCount ? nextIndex : 0;

        if (currentIndex != nextIndex)
        {
            SetHeroData(_currentListHero[nextIndex]);
            // Only an already built food popup is retargeted to the new hero.
            if (_heroEatFoodCtx != null)
            {
                HeroUseFoodContent.SetData(displayHero, DetailInfo.ProgressExp,DetailInfo.TxtLevel);
            }
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HeroSwith);
        }
    }

    private void OpenWiki(GameObject go)
    {
        if (displayHero != null)
        {
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HeroWiki);
        }
    }

    private void OnFetterClick(GameObject go)
    {
        _heroWindowController.OpenFetterWindow(currentHero.HeroID);
    }

    private void OnAbilityLockedClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.HeroAbility, true))
        {
            return;
        }
    }

    private void OnTanlentLockedClick(GameObject go)
    {
        if (SystemLockHelper.IsSystemLock(SystemType.HeroMojing, true))
        {
            return;
        }
    }

    private void onFashionClick(GameObject go)
    {
        // Passes the current list too, so the fashion window works with the same set of heroes.
        _heroWindowController.OpenFashionContent(currentHero, _currentListHero);
    }

    #endregion

    #region Properties


    public HeroStoryBoard StoryBoard
    {
        get
        {
            if (_storyBoard == null)
            {
                // Boards are created as prefab instances under BaseContentOuter on first access;
                // the tab contents below go under TabContentRoot instead.
                _storyBoard = UnityHelper.CreateContent<HeroStoryBoard>(this, "UI/Components/Hero/HeroStoryBoard", BaseContentOuter);
            }
            return _storyBoard;
        }
    }

    public HeroAbilityBoard AbilityBoard
    {
        get
        {
            if (_abilityBoard == null)
            {
                _abilityBoard = UnityHelper.CreateContent<HeroAbilityBoard>(this, "UI/Components/Hero/HeroAbilityBoard", BaseContentOuter);
            }
            return _abilityBoard;
        }
    }

    public HeroFeatureBoard FeatureBoard
    {
        get
        {

            if (_featureBoard == null)
            {
                _featureBoard = UnityHelper.CreateContent<HeroFeatureBoard>(this, "UI/Components/Hero/HeroFeatureBoard", BaseContentOuter);
            }
            return _featureBoard;
        }
    }

    public HeroAttributeRedardBoard AttDetailBoard
    {
        get
        {
            if (_attributeDetailBoard == null)
            {
                _attributeDetailBoard = UnityHelper.CreateContent<HeroAttributeRedardBoard>(this, "UI/Components/Hero/HeroAttributeRedardBoard", BaseContentOuter);
            }
            return _attributeDetailBoard;
        }
    }

    public AbilityTabContent AbilityContent
    {
        get
        {
            if (_abilityContent == null)
            {
                _abilityContent = UnityHelper.CreateContent<AbilityTabContent>(this, "UI/Components/Hero/AbilityTabContent", TabContentRoot);
                // The ability tab is given this panel's transform as its parent reference right
                // after creation.
                _abilityContent.transParent = transform;
            }
            return _abilityContent;
        }
    }

    public SummaryTabContent SummaryContent
    {

        get
        {
            if (_summaryContent == null)
            {
                _summaryContent = UnityHelper.CreateContent<SummaryTabContent>(this, "UI/Components/Hero/SummaryTabContent", TabContentRoot);
            }
            return _summaryContent;
        }
    }

    public DetailTabContent DetailContent
    {
        get
        {
            if (_detailContent == null)
            {
                _detailContent = UnityHelper.CreateContent<DetailTabContent>(this, "UI/Components/Hero/DetailTabContent", TabContentRoot);
            }
            return _detailContent;
        }
    }

    public HeroEatFoodContent HeroUseFoodContent
    {
        get
        {
            if (_heroEatFoodCtx == null)
            {
                // The food popup is built by hand rather than through CreateContent: it is
                // parented to this panel with zero position and unit scale, and it starts hidden.
                GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Hero/HeroEatFoodContent", 0f, 0f, 0f);
                go.transform.parent = transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                _heroEatFoodCtx = go.GetComponent<HeroEatFoodContent>();
                NGUITools.SetActive(_heroEatFoodCtx.gameObject, false);
            }
            // The window controller is handed over on every access, not only on creation, so the
            // popup always gets the controller Start looked up.
            _heroEatFoodCtx.SetWindowController(_heroWindowController);
            return _heroEatFoodCtx;
        }
    }

    public MoJingTabContent MojingContent
    {
        get
        {
            if (_mojingContent == null)
            {
                _mojingContent = UnityHelper.CreateContent<MoJingTabContent>(this, "UI/Components/Hero/MoJing/MoJingTabContent", TabContentRoot);
                // The mojing tab is given a back-reference to this panel.
                _mojingContent.ContentDetail = this;
            }
            return _mojingContent;
        }
    }

    public bool IsMojingManageDisplay
    {
        get
        {
            // False when the mojing tab was never created.
            return _mojingContent == null ? false : _mojingContent.IsManageDisplay;
        }
    }
    #endregion

    #region Idle
    private void onIdleCheck()
    {
        // An idle voice plays only when a hero is shown, no popup or sub-content is open and the
        // pointer is not over UI.
        if (currentHero != null && IsDetailIdle() && !UICamera.isOverUI)
        {
            // Starting at 0, the first four calls pass "0" and count 1 to 4; the fifth passes "1"
            // and resets, so four short voices are followed by one long one.
            if (shortVoiceTimes >= 4)
            {
                MobHelper.TriggerUniqueVoice(currentHero.Mob, VoiceTriggerType.Voice_Leisure, 70, "1", string.Empty, "Hero_Detail");//超时了
                shortVoiceTimes = 0;
            }
            else
            {
                MobHelper.TriggerUniqueVoice(currentHero.Mob, VoiceTriggerType.Voice_Leisure, 70, "0", string.Empty, "Hero_Detail");//超时了
                shortVoiceTimes++;
            }
        }
    }

    private bool IsDetailIdle()
    {
        // The panel is not idle while the food popup, an ability sub-content or a window-level
        // child content is open.
        if (_heroEatFoodCtx != null && _heroEatFoodCtx.isActiveAndEnabled)
        {
            return false;
        }
        if (_abilityContent != null && _abilityContent.HasChildContent)
        {
            return false;
        }
        if (_heroWindowController != null && _heroWindowController.HasChildContent)
        {
            return false;
        }
        return true;
    }
    #endregion

    #region List TabButton

    public void OnToggleChange(TabButtonBase tb)
    {
        // Only the newly checked toggle sends a request, carrying the hero ID and the toggle's
        // Value; unowned heroes send nothing.
        if (!tb.Checked) return;
        if (currentHero == null || currentHero.UIType == HeroUIType.UnGetList) return;
        ClientHelper.SendRequest(this, GameRequestType.SetIgnoreNotice, new object[] { currentHero.HeroID, tb.Value });
    }
    #endregion

    public int GetHeroNumber
    {
        get
        {
            // Counts all heroes the player owns, not the list used for switching; the reset object
            // checks it against 6.
            return LocalCache.Gamer.HeroList.Count;
        }
    }

    public List<Hero_UI> GetHeroList
    {
        get
        {
            // Returns the same list reference given to RenewHeroList.
            return _currentListHero;
        }
    }
}
