/*
 * Hero picker panel with three tabs: free random heroes from the cached academy list, heroes
 * already owned, and heroes not yet owned minus the free ones. Switching tabs clears the selection
 * and reloads the loop grid. Clicking an item marks it selected, previews it with its first
 * production cost and its duration, and stores its ID. Confirm hands that ID to OnHeroConfirm and
 * hides the panel. The button is enabled on the free and owned tabs and disabled on the not-owned
 * tab.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class AcademyHeroContent : EffectAnimator {
    public HeroContentItem SelectHero;
    public UISprite CostIcon;
    public UILabel CostValue;
    public UILabel CostTime;
    public Transform TabOuter; //3个Toggle
    public LoopGrid GridOuter;
    public GameObject BtnConfirm;

    public Action<int> OnHeroConfirm;

    /// <summary>
    /// The last chosen tab value. RefreshDisplay re-applies it, so reopening the panel keeps the
    /// same tab.
    /// </summary>
    int currentTabTag = 1;

    /// <summary>
    /// Zero means no hero is chosen. Clear resets it, and Confirm passes the value on even when it
    /// is zero.
    /// </summary>
    int CurrentHeroID;

    AcademyHeroItem _curHeroItem;

    void Start() {
        int count = TabOuter.transform.childCount;
        // Every child of TabOuter gets the same handler; the TabButtonBase.Value of each child
        // decides the content.
        for (int i = 0; i < count; i++) {
            GameObject tabBtn = TabOuter.transform.GetChild(i).gameObject;
            UIEventListener.Get(tabBtn).onClick = this.OnTabButtonClick;
        }

        UIEventListener.Get(BtnConfirm).onClick = OnConfirmClick;

        GridOuter.ItemClickEvent = OnItemClickHandler;
        Clear();
    }

    private void Clear() {
        CostTime.text = string.Empty;
        CostValue.text = string.Empty;
        CurrentHeroID = 0;
        SelectHero.Reset();
        // Only the highlight is removed; _curHeroItem still points at the old item until another
        // click replaces it.
        if (_curHeroItem != null) {
            _curHeroItem.IsSelected = false;
        }
    }

    #region 显示相关

    public void RefreshDisplay() {
        SwithContent(currentTabTag);
    }

    private void RefreshFreeHero() {
        #region 从LocalCache.Gamer 获取学院免费随机的

        List<int> list = LocalCache.Gamer.AcademyFreeHeroList;
        List<HeroSource> sourceList = SourceCache<HeroSource>.GetSourceList(list);
        GridOuter.UpdateListItem<Hero_UI>(sourceList.ToHeroListUI(HeroUIType.Wiki), null);

        BtnConfirm.SetButtonEnable(true, false);

        #endregion
    }

    private void RefreshHasHero() {
        #region 获取全部已得到的
        List<Hero_UI> allHaveList = AcademyUIHelper.GetHaveWikiHeroList();
        GridOuter.UpdateListItem<Hero_UI>(allHaveList, null);

        BtnConfirm.SetButtonEnable(true, false);
        #endregion
    }

    private void RefreshUnGetHero() {
        List<int> listFreeHeroID = LocalCache.Gamer.AcademyFreeHeroList;//免费的ID 
        List<Hero_UI> unHaveWikiHero = AcademyUIHelper.GetUnHaveWikiHeroList();
        // Free heroes are filtered out so they appear only on the free tab.
        unHaveWikiHero.RemoveAll(t=> listFreeHeroID.Contains(t.HeroID));

        GridOuter.UpdateListItem<Hero_UI>(unHaveWikiHero, null);

        BtnConfirm.SetButtonEnable(false, false);
    }

    /// <summary>
    /// 初次显示时刷新列表
    /// </summary>
    public override void OnOpenFinished() {
        base.OnOpenFinished();
        // Deactivating and then reactivating the grid object re-runs its disable and enable
        // callbacks once the open animation has finished.
        NGUITools.SetActive(GridOuter.gameObject, false);
        NGUITools.SetActive(GridOuter.gameObject, true);
    }

    #endregion

    public void OnTabButtonClick(GameObject go) {
        UIToggle toggle = go.GetComponent<UIToggle>();
        TabButtonBase tabbtn = go.GetComponent<TabButtonBase>();
        // Content switches only when the clicked toggle ends up on.
        if (toggle.value) {
            SwithContent(tabbtn.Value);
        }
    }

    private void SwithContent(int value) {
        currentTabTag = value;
        Clear();

        // A value matching no case leaves the grid as it was, with the selection already cleared.
        switch (value) {
            case (int)HeroListContentType.FreeRandom:
                RefreshFreeHero();
                break;
            case (int)HeroListContentType.HasHero:
                RefreshHasHero();
                break;
            case (int)HeroListContentType.UnGetHero:
                RefreshUnGetHero();
                break;
        }
    }

    private void OnItemClickHandler(GameObject go) {
        AcademyHeroItem hero = go.GetComponent<AcademyHeroItem>();
        // A clicked object without AcademyHeroItem or without data blanks the cost labels but
        // keeps the previous selection.
        Hero_UI heroUI = hero == null ? null : hero.HeroUIData;

        CostTime.text = string.Empty;
        CostValue.text = string.Empty;
        if (heroUI != null) {
            if (_curHeroItem != null) {
                _curHeroItem.IsSelected = false;
            }

            _curHeroItem = hero;
            _curHeroItem.IsSelected = true;

            CurrentHeroID = heroUI.Data.HeroID;
            // Sets UIType on the item's own data object before previewing it.
            heroUI.UIType = HeroUIType.GainHero;
            SelectHero.SetData(heroUI);

            List<GameValue> list = heroUI.Data.ProduceRequireValueList;

            // Only the first required value is shown. An empty list leaves the cost blank and the
            // icon unchanged.
            if (list.Count > 0) {
                CostIcon.spriteName = list.Get(0).Type.GetCostTypeSpriteName();
                CostValue.text = list.Get(0).Value.ToDigital();
            }

            CostTime.text = heroUI.Data.ProduceDuration.GetRemainTimeStr3();
        }
    }

    private void OnConfirmClick(GameObject go) {
        // With no listener attached, nothing happens and the panel stays open.
        if (OnHeroConfirm != null) {
            OnHeroConfirm.Invoke(CurrentHeroID);
            NGUITools.SetActive(gameObject, false);
        }
    }
}
