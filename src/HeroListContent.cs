/*
 * Fills a HeroList component with the owned and unowned heroes of the current tab, and sends hero
 * clicks either to the detail view or to a forge confirmation. Per-tab cache flags let an active
 * panel skip redrawing a tab that is already drawn until that tab is marked dirty. When the panel
 * is inactive, the lists are rebuilt at once, with no cache check and no flag set. When it is
 * active, a coroutine rebuilds them, waits one frame before redrawing, and then marks the tab
 * cached. Start collects the tab buttons, OnTabButtonClick moves to the HeroList of the newly
 * selected tab, and OnSliderEvent selects the neighbouring tab.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class HeroListContent : MonoBehaviour
{
    public GameObject TabOuter;
    public UIDragScrollView ColliderScroll;

    public HeroWindowController _heroWindowController;

    public HeroList HeroListComponent;

    private void Start()
    {
        // listTabs follows TabOuter's child order, but OnSliderEvent looks tabs up by Value, not
        // by position.
        for (int i = 0, imax = TabOuter.transform.childCount; i < imax; i++)
        {
            GameObject tab = TabOuter.transform.GetChild(i).gameObject;
            listTabs.Add(tab.GetComponent<TabButtonBase>());
        }

        HeroListComponent.HeroClick = OnHeroItemClick;
    }

    public void RefreshHeroLists(int tag = -1)
    {
        // -1 keeps the current tab: RefreshHeroLists(3) selects tab 3, and a later
        // RefreshHeroLists() redraws tab 3 again.
        if (tag != -1)
            currentTabTag = tag;
        tag = currentTabTag;
        // Unity cannot start a coroutine on an inactive object, so an inactive panel is rebuilt
        // synchronously.
        if (!NGUITools.GetActive(this))
        {
            refreshHeroList();
            refreshUnGetHeroList();

            redrawHeroList();
            Logger.Log("not coroutine load heroList");
        }
        else
        {
            if (this.IsCached(tag))
                return;

            StartCoroutine(CoroutineDrawHeroList());
        }
    }

    /// <summary>
    /// Lets a caller wait for the redraw; it always rebuilds and never checks the cache.
    /// </summary>
    public IEnumerator RefreshHeroListCoroutine(int _tag)
    {
        if (_tag != -1)
            currentTabTag = _tag;
        yield return StartCoroutine(CoroutineDrawHeroList());
    }

    IEnumerator CoroutineDrawHeroList()
    {
        refreshHeroList();
        refreshUnGetHeroList();
        // Waits one frame between setting the list data and redrawing.
        yield return null;
        redrawHeroList();
        SetCache(currentTabTag);
    }

    /// <summary>
    /// 刷新已有英雄
    /// </summary>
    private void refreshHeroList()
    {
        //刷新已获得的英雄列表
        List<Hero> heroUIList = LocalCache.Gamer.HeroList.GetGamerHerosByTabTag(currentTabTag);
        HeroListComponent.SetHeroList(heroUIList);
    }

    /// <summary>
    /// 刷新未获得英雄
    /// </summary>
    private void refreshUnGetHeroList()
    {
        //刷新未获得的英雄列表
        List<HeroSource> heroList = LocalCache.Gamer.HeroList.GetUnGetHeroSourcesByTabTag(currentTabTag);
        HeroListComponent.SetUnGetHeroList(heroList);
    }

    /// <summary>
    /// 绘制英雄列表
    /// </summary>
    private void redrawHeroList()
    {
        HeroListComponent.RedrawHeroList();
    }

    /// <summary>
    /// Stays -1 until a tab is chosen, and -1 is passed unchanged to the hero list queries.
    /// </summary>
    private int currentTabTag = -1; //当前标签的索引 -1 - 初始化
    private List<TabButtonBase> listTabs = new List<TabButtonBase>();
    /// <summary>
    /// true means the tab was drawn with current data; a missing key counts as not cached.
    /// </summary>
    private Dictionary<int, bool> cachedTab = new Dictionary<int, bool>();   //英雄列表是否已经作为Cache保留
    private TabButtonBase currentTab;   //当前页

    /// <summary>
    /// Marks the hero's BasicRoleID tab and tab 0 dirty, so the refresh redraws the current tab if
    /// it is one of them.
    /// </summary>
    public void TryReneweHero(Hero hero)
    {
        SetDirty(hero.Data.BasicRoleID);
        SetDirty(0);
        RefreshHeroLists();
        HeroListComponent.RenewHeroItem(null);

    }
    /// <summary>
    /// Clears every cache flag, then reloads only the unowned list for the current tab; the owned
    /// list is redrawn with its existing data.
    /// </summary>
    public void RenewUngetHeroList()
    {
        int _cachedIndex = currentTabTag;
        SetDirty(-1);
        List<HeroSource> heroList = LocalCache.Gamer.HeroList.GetUnGetHeroSourcesByTabTag(_cachedIndex);
        HeroListComponent.SetUnGetHeroList(heroList);
        this.redrawHeroList();
    }
    /// 是否绘制
    private bool IsCached(int tag)
    {
        if (!cachedTab.ContainsKey(tag))
            return false;
        return cachedTab[tag];
    }

    /// 设置脏数据
    public void SetDirty(int tag = -1)
    {
        // -1 drops all flags at once; any other tag marks just that tab.
        if (tag == -1)
            cachedTab = new Dictionary<int, bool>();
        else
            cachedTab.Renew(tag, false);
    }

    /// 设置缓存
    private void SetCache(int tag)
    {
        cachedTab.Renew(tag, true);
    }

    //当tab切换时调用
    public void OnTabButtonClick(GameObject go)
    {
        UIToggle toggle = go.GetComponent<UIToggle>();
        // The handler acts only when this toggle has just turned on.
        if (toggle.value)
        {
            this.currentTab = go.GetComponent<TabButtonBase>();

            UIToggledObjects bind = go.GetComponent<UIToggledObjects>();
            // Each tab has its own HeroList, taken from the first object the tab activates, so
            // HeroClick has to be hooked again on every switch.
            HeroListComponent = bind.activate[0].GetComponent<HeroList>();
            HeroListComponent.HeroClick = OnHeroItemClick;
            currentTabTag = currentTab.Value;
            RefreshHeroLists();

            //切换拖拽bounds
            ColliderScroll.scrollView = HeroListComponent.GetComponent<UIScrollView>();
        }
    }

    public void OnSliderEvent(Slider slider)
    {
        // Moves the Value by one and clamps it to 0..Count-1. With 4 tabs at Value 3, Right gives
        // 4, which clamps back to 3. This assumes Values run from 0 without gaps.
        int tabIndex = (this.currentTab == null) ? 0 : this.currentTab.Value;
        if (slider == Slider.Right)
            tabIndex += 1;
        else if (slider == Slider.Left)
            tabIndex -= 1;

        tabIndex = Mathf.Max(0, tabIndex);
        tabIndex = Mathf.Min(listTabs.Count - 1, tabIndex);

        currentTab = listTabs.Find(t => t.Value == tabIndex);
        if (currentTab != null)
        {
            UIToggle toggle = currentTab.GetComponent<UIToggle>();
            toggle.value = true;
        }
    }
    private void OnHeroItemClick(object obj)
    {
        // A null obj passes the cast and is logged; an object of another type makes the cast
        // throw.
        Hero_UI hero = (Hero_UI)obj;
        if (hero == null)
        {
            Logger.Log("HeroUI Data Is Null");
            return;
        }
        if (hero.UIType == HeroUIType.Normal)
        {
            Hero heroModal = hero.Hero;
            _heroWindowController.OpenDetailContent(hero);
        }
        else if (hero.UIType == HeroUIType.UnGetList)
        {
            int heroID = hero.HeroID;
            int fragmentId = hero.Data.FragmentItemID;
            int fragmentNumber = hero.Data.FragmentItemNumber;
            int have = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, fragmentId);
            // Example: with 60 fragments held and 50 needed, a confirmation leads to ForgeHero;
            // with fewer, the detail view opens instead.
            if (have >= fragmentNumber)
            {
                string _title = TranslationHelper.Translate("Msg_ZHYX");
                string _message = "<color=#87fdff><b>" + TranslationHelper.Translate("Msg_SFZH") + "?";
                Confirm.Show(_title, _message, () =>
                {
                    _heroWindowController.ForgeHero(heroID);
                }, null, string.Empty, string.Empty);
            }
            else
            {
                _heroWindowController.OpenDetailContent(hero);
            }
        }
    }
}
