/*
 * Shows one hero's MoJing slots, suit bonuses, bag capacity and three side boards (position, suit,
 * from), in either a Normal or a PvP configuration. Prepare unpacks the open arguments and calls
 * InitData for a full fill; after that, tab changes, clicks and the Observer-tagged methods
 * refresh the view through RenewData. The handlers share selection state in curHeroMJItem,
 * curEmptyItem, mSuitID and clickPos, and update it before they refresh the boards. Detail, forge,
 * sell, charge and confirm panels are created lazily by properties. Leaving PvP while the PvP
 * config is not in effect and PvP items exist asks for confirmation, both on a tab switch and on
 * close.
 */
using Destiny;
using Destiny.Core;
using Destiny.Game;
using Destiny.Framework;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MoJingManageContent : WindowBase {
    public GameObject bgTexure;

    public List<MojingItem> listHeroMojingItem;
    public List<MoJingEmptyItem> listEmptyItem;
    public List<TabButtonBase> listBoardTabs;

    public MoJingActiveItem1 active1;
    public MoJingActiveItem2 active2;
    public UILabel txtNoneSuit;


    public GameObject BtnExtend;
    public UILabel txtBagSpace;
    public ButtonBase btnQuest;

    public UISprite spHeroIcon;
    public UILabel txtHeroName;
    public UILabel txtHeroTitle;
    public UIGrid gridStartOuter;
    public List<UISprite> listStarSprite;

    public MoJingPositionBoard positionBoard;
    public MoJingSuitBoard suitBoard;
    public MoJingFromBoard fromBoard;

    public ButtonBase btnLeft;
    public ButtonBase btnRight;

    public List<TabButtonBase> listSetTab;
    public GameObject tabPvpSet;
    public UISprite spPvpChecked;

    public TweenRotation gear1;
    public TweenRotation gear2;

    public ButtonBase btnForge;
    public ButtonBase btnSellAll;

    /// <summary>
    /// Hero being shown; null until InitData runs. Several handlers return early while it is null.
    /// </summary>
    private Hero mHero;
    /// <summary>
    /// Suit filter passed to suitBoard and fromBoard. It is taken from the clicked slot's SuitID
    /// and reset to 0 by a background click, an empty-slot click or the Unknown position tab.
    /// </summary>
    private int mSuitID;
    /// <summary>
    /// Normal or PvP. Only OnMoJingConfigTabChange assigns it, and renewMojingData and renewSuitAtt
    /// read it to decide graying and messages.
    /// </summary>
    private MoJingConfigType _configType;
    private int mConfigTab;
    /// <summary>
    /// Hero list that the left and right buttons cycle through. While it is null, switchHero does
    /// nothing.
    /// </summary>
    private List<Hero_UI> _currentListHero;
    /// <summary>
    /// Slot position from the open arguments. It is the fallback slot type when no equipped item is
    /// selected, and the suit and from tabs reset it to 0 after they use it.
    /// </summary>
    private int clickPos;
    private bool isFirst = true;
    /// <summary>
    /// Last board tab, used as an index into listBoardTabs. It is stored from BoardTabType values,
    /// so the enum values must match the list order.
    /// </summary>
    private int boardTabIndex = 1;

    [HideInInspector]
    public MoJingTabContent TabContent;

    /// <summary>
    /// Set when the PvP tab is entered. Leaving PvP checks it once, may show the confirm panel,
    /// then clears it.
    /// </summary>
    bool shouldCheckConfirm = false;//是否需要检测

    /// <summary>
    /// Equipped slot whose detail is shown, or null when nothing is selected.
    /// </summary>
    private MojingItem curHeroMJItem;
    /// <summary>
    /// Last selected empty slot. Deselecting clears only its IsSelected flag, so the reference can
    /// outlive the selection.
    /// </summary>
    private MoJingEmptyItem curEmptyItem;

    private MoJingDetailContent _detailContent;
    private MoJingForgeContent _forgeMJContent;
    private MoJingSetChoosePanel _setPvPMoJingConfirmPanel;
    private MoJingSuitFormContent _suitFromContent;
    private MoJingChargeEnergyContent _chargeEnergyContent;
    private MoJingSellContent _sellContent;



    /// <summary>
    /// Wires the slot callbacks, button listeners and board actions once. Each slot shares the same
    /// three handlers and is told apart by its Type.
    /// </summary>
    private void Start() {
        for (int i = 0, count = listHeroMojingItem.Count; i < count; i++) {
            MojingItem item = listHeroMojingItem.Get(i);
            item.OnPressAction = OnHeroMojingItemPress;
            item.OnClickAction = OnHeroMoJingItemClick;
            item.OnDetailAction = onHeroMJItemDetailHandler;
        }

        UIEventListener.Get(bgTexure.gameObject).onClick = onBgClick;
        UIEventListener.Get(BtnExtend).onClick = onExtendClick;
        UIEventListener.Get(btnQuest.gameObject).onClick = onQuestClick;
        UIEventListener.Get(btnLeft.gameObject).onClick = onLeftClick;
        UIEventListener.Get(btnRight.gameObject).onClick = onRightClick;
        positionBoard.onClickAction = OnItemClickHandler;
        positionBoard.OnTabChangeAction = onSortResetHandler;
        suitBoard.onMoJingClickAction = OnItemClickHandler;

        for (int i = 0, length = listEmptyItem.Count; i < length; i++) {
            MoJingEmptyItem emptyItem = listEmptyItem.Get(i);
            UIEventListener.Get(emptyItem.gameObject).onClick = onEmptyItemClick;
        }

        UIEventListener.Get(tabPvpSet.gameObject).onClick = OnPVPTabChange;

        UIEventListener.Get(btnForge.gameObject).onClick = onForgeClick;

        UIEventListener.Get(btnSellAll.gameObject).onClick = onBatchSellClick;

        // Paired with Unbind in OnDestroy.
        ClientNotifier.GetInstance().Bind(this);

        // Close handling. In PvP, with a config that is not in effect and at least one PvP item,
        // the confirm panel is shown and closes the window through its callback. Example: IsEffect
        // false with 2 PvP items shows the panel, while IsEffect true closes at once.
        OnReturn = (GameObject gameObject) => {
            if (_configType == MoJingConfigType.PvP) {
                MoJingConfig mjConfig = mHero.MoJingConfigList.Find(c => c.Type == _configType);
                int mojingPvPNum = mHero.MoJingList_PvP.Count;
                if (mjConfig != null
                    && !mjConfig.IsEffect
                    && mojingPvPNum >= 1) {
                    MoJingSetChoosePanel panel = SetPVPMoJingConfirmPanel;
                    panel.SetPVPCloseTip(mHero, () => {
                        WindowManager.CloseWindow(windowType);
                    });
                    UnityHelper.SetGOActive(panel, true);
                }
                else {
                    WindowManager.CloseWindow(windowType);
                }
            }
            else {
                WindowManager.CloseWindow(windowType);
            }
        };
    }

    private void OnDestroy() {
        ClientNotifier.GetInstance().Unbind(this);
    }
    /// <summary>
    /// Expects vars[0] a Hero, vars[1] an int position, vars[2] the config type boxed as int, and
    /// optionally vars[3] a hero list. The list is stored before InitData so that switching works
    /// from the start.
    /// </summary>
    public override IEnumerator Prepare(params object[] vars) {
        Hero hero = (Hero)vars.Get(0);
        int position = (int)vars.Get(1);
        MoJingConfigType configType = (MoJingConfigType)(int)vars.Get(2);

        if (vars.Length > 3) {
            RenewHeroList((List<Hero_UI>)vars.Get(3));
        }

        InitData(hero, position, configType);

        return base.Prepare(vars);
    }

    public override void Initialize(params object[] vars) {
        base.Initialize(vars);

        // An optional fifth argument opens the forge panel right away, but only when it equals the
        // Forge skip value. With four or fewer arguments it is 0 and nothing opens.
        int skipKeyValue = vars.Length <= 4 ? 0 : (int)vars.Get(4);
        if (skipKeyValue > 0 && skipKeyValue == (int)MoJingFormActionSkip.Forge) {
            UnityHelper.SetGOActive(ForgeMJContent, true);
            ForgeMJContent.RenewData();
        }
    }

    /// <summary>
    /// Drops the slot selection and hides every slot detail, so the window does not reopen with a
    /// stale highlight.
    /// </summary>
    private void OnDisable() {
        curHeroMJItem = null;
        listHeroMojingItem.ForEach(t => { t.ShowDetail = false; });
    }

    /// <summary>
    /// Full reset for a hero, used on open and on hero switch. mHero must be set before the renew
    /// calls below, because renewMojingData and renewSuitAtt read it.
    /// </summary>
    public void InitData(Hero hero, int position = 0, MoJingConfigType configType = MoJingConfigType.Normal) {
        clickPos = position;
        // Index 1 is the PvP tab and index 0 is Normal.
        listSetTab.Get(configType == MoJingConfigType.PvP ? 1 : 0).Checked = true;
        mHero = hero;
        renewHeroData(hero);
        renewMojingData(configType == MoJingConfigType.PvP ? hero.MoJingList_PvP : hero.MoJingList_PvE);
        positionBoard.RenewData(hero, configType);
        suitBoard.RenewData(hero, position, configType);
        fromBoard.RenewData(hero, position, configType);

        renewSuitAtt(configType == MoJingConfigType.PvP ? hero.MoJingSuitList_PvP : hero.MoJingSuitList_PvE);
        RenewBagSpace();
        // Restores the board tab the user last had, across openings and hero switches.
        listBoardTabs.Get(boardTabIndex).Checked = true;
        // Called directly so that _configType is set and the PvP state and gear speed are applied,
        // whatever the Checked assignment above triggers.
        OnMoJingConfigTabChange(listSetTab.Get(configType == MoJingConfigType.PvP ? 1 : 0));
        RenewData(mHero, configType);
    }

    /// <summary>
    /// Partial refresh for the slots, suits, position board, suit board and bag counter. It reads
    /// the lists through HeroHelper and leaves _configType unchanged.
    /// </summary>
    public void RenewData(Hero hero, MoJingConfigType type) {
        mHero = hero;
        List<MoJing> listHeroMoJing = HeroHelper.GetMoJingList(hero, type);
        List<MoJingSuit> listMoJingSuit = HeroHelper.GetMoJingSuitList(hero, type);

        renewSuitAtt(listMoJingSuit);
        renewMojingData(listHeroMoJing);
        positionBoard.RenewData(hero, type);

        // The suit board is filtered by the selected slot's type, or Unknown when no slot is
        // selected.
        MoJingType mjType = curHeroMJItem != null ?
            curHeroMJItem.Type
            : MoJingType.Unknown;
        suitBoard.RefreshData(mSuitID, (int)mjType);

        RenewBagSpace();
    }

    /// <summary>
    /// Refresh with the current hero and type. The observers below rely on it.
    /// </summary>
    public void RenewData() {
        RenewData(mHero, _configType);
    }

    public void RenewHeroList(List<Hero_UI> listHero) {
        _currentListHero = listHero;
    }

    private void renewHeroData(Hero hero) {
        // Icon name is the mob icon plus "_Captain". The second string is passed as the
        // alternative icon name.
        UIHelper.SetIcon(spHeroIcon,
            string.Concat(hero.Mob.Icon, "_Captain"), "U_H_1_Captain", 0, 0);
        txtHeroName.text = hero.Data.Name;
        txtHeroTitle.text = hero.Data.Title;
        int star = hero.StarLevel;
        // Shows the first StarLevel sprites and hides the rest. Example: StarLevel 3 with 5
        // sprites shows indices 0 to 2.
        for (int i = 0, count = listStarSprite.Count; i < count; i++) {
            UnityHelper.SetGOActive(listStarSprite.Get(i), i < star);
        }
        // Re-lays the grid after the star visibility changes.
        gridStartOuter.Reposition();
    }

    /// <summary>
    /// Matches each slot to the item of the same Type. Find gives null for an empty slot, and that
    /// null is passed to SetData.
    /// </summary>
    private void renewMojingData(List<MoJing> mojingList) {
        for (int i = 0, count = listHeroMojingItem.Count; i < count; i++) {
            MojingItem item = listHeroMojingItem.Get(i);
            MoJing myMojing = mojingList.Find(t => t.Data.Type == item.Type);
            item.SetData(myMojing, true);
            item.SetBorder(item.Type);

            // In PvP, when the hero's PvP config is not in effect, every slot is grayed. Otherwise
            // every slot is ungrayed.
            if (_configType == MoJingConfigType.PvP && !mHero.IsHeroPvPMoJingEffect()) {
                item.SetGray(true);
            }
            else {
                item.SetGray(false);
            }            
        }
    }

    /// <summary>
    /// The no-suit label shows only when the suit list is empty. Both suit panels are hidden first
    /// and receive data only when suits exist.
    /// </summary>
    private void renewSuitAtt(List<MoJingSuit> listMojingSuit) {
        List<MoJingSuit_UI> suitList = listMojingSuit.ToSuiUIList();
        UnityHelper.SetGOActive(txtNoneSuit, suitList.Count == 0);
        txtNoneSuit.SetTransText("Msg_SWJHRHTZ");

        // 处理显示
        UnityHelper.SetGOActive(active1, false);
        UnityHelper.SetGOActive(active2, false);

        // 套装属性
        if (suitList.Count > 0) {
            active1.RenewData(suitList, mHero, _configType);
            active2.RenewData(suitList, mHero, _configType);
        }
        if (_configType == MoJingConfigType.PvP) {
            if (!mHero.IsHeroPvPMoJingEffect()) {
                // In PvP when the config is not in effect, this text replaces the default one set
                // above.
                txtNoneSuit.SetTransText("Msg_WQYGYPVPSZ");
            }
        }
    }

    /// <summary>
    /// Capacity is the bought slots plus the base size. Usage counts all non-broken items in the
    /// player's bag, not only this hero's. Example: base 100, bought 20, 95 unbroken shows
    /// "95/120", and extending stays enabled while 120 is below MoJingBagNumberMax.
    /// </summary>
    public void RenewBagSpace() {
        int maxNumber = LocalCache.Gamer.HeroData.BuyMoJingBagNum + GlobalVar.MoJingBagNumber;
        int currentNumber = LocalCache.Gamer.HeroData.MoJingList.Count(t => !t.IsBreak);
        txtBagSpace.text = string.Format("{0}/{1}", currentNumber, maxNumber);
        UIHelper.SetButtonEnable(BtnExtend, maxNumber < GlobalVar.MoJingBagNumberMax, false);
    }

    /// <summary>
    /// Ignores updates for other heroes. It stores the new flag on the local PvP config and shows
    /// the check sprite fully or not at all.
    /// </summary>
    public void RenewPVPConfig(int heroID, bool isEffect) {
        if (mHero == null || mHero.HeroID != heroID) {
            return;
        }
        MoJingConfig mjConfig = mHero.MoJingConfigList.Find(c => c.Type == MoJingConfigType.PvP);
        if (mjConfig != null) {
            mjConfig.IsEffect = isEffect;
            spPvpChecked.alpha = !isEffect ? 0 : 1;
        }
    }

    #region Events
    /// <summary>
    /// Tab controls also fire when unchecked; those calls are ignored.
    /// </summary>
    public void OnBoardTabChange(TabButtonBase tab) {
        if (!tab.Checked) {
            return;
        }
        switch (tab.Value) {
            // Filters by the selected slot's type, or by clickPos when no slot is selected.
            // Resetting clickPos afterwards makes the opening position apply only once.
            case (int)BoardTabType.QulityeSuit:
                if (curHeroMJItem != null) {
                    suitBoard.RefreshData(mSuitID, (int)curHeroMJItem.Type);
                }
                else {
                    suitBoard.RefreshData(mSuitID, clickPos);
                }
                clickPos = 0;

                boardTabIndex = (int)BoardTabType.QulityeSuit;
                break;

            case (int)BoardTabType.EquipPosition:
                if (curHeroMJItem != null) {
                    positionBoard.RefreshTab(curHeroMJItem.Type);
                }
                else {
                    // Treats the position value as a MoJingType. Unlike the other tabs, this one
                    // does not reset clickPos.
                    positionBoard.RefreshTab((MoJingType)clickPos);
                }

                boardTabIndex = (int)BoardTabType.EquipPosition;
                break;

            case (int)BoardTabType.FromSuit:
                if (curHeroMJItem != null) {
                    fromBoard.RefreshData(mSuitID, (int)curHeroMJItem.Type);
                }
                else {
                    fromBoard.RefreshData(mSuitID, clickPos);
                }
                clickPos = 0;

                boardTabIndex = (int)BoardTabType.FromSuit;
                break;
        }
    }

    /// <summary>
    /// Steps through _currentListHero with wrap-around. Example: with 5 heroes at index 0,
    /// direction -1 gives -1, which wraps to 4. At index 4, +1 gives 5, which wraps to 0. With one
    /// hero the index is unchanged and nothing happens.
    /// </summary>
    private void switchHero(int direction) {
        if (_currentListHero == null) {
            return;
        }
        int index = _currentListHero.FindIndex(t => t.HeroID == mHero.HeroID);
        int targetIndex = direction == -1 ? index - 1 : index + 1;
        int length = _currentListHero.Count;
        targetIndex = targetIndex >= 0 ? targetIndex : length - 1;
        targetIndex = targetIndex < length ? targetIndex : 0;
        if (index != targetIndex) {
            // Keeps the current slot position and config type for the next hero.
            InitData(_currentListHero[targetIndex], clickPos, _configType);
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.HeroSwith);
        }
    }

    /// <summary>
    /// The tab Value is cast straight to MoJingConfigType. Entering PvP arms the exit check and
    /// shows the effect flag. The gear tweens run at 2 seconds in PvP and 10 seconds in Normal.
    /// </summary>
    public void OnMoJingConfigTabChange(TabButtonBase tab) {
        if (mHero == null) {
            return;
        }
        if (!tab.Checked) {
            return;
        }
        mConfigTab = tab.Value;
        MoJingConfigType type = (MoJingConfigType)tab.Value;
        _configType = type;
        RenewData(mHero, type);

        if (type == MoJingConfigType.PvP) {
            shouldCheckConfirm = true;
            MoJingConfig mjConfig = mHero.MoJingConfigList.Find(c => c.Type == _configType);
            bool isEffct = mjConfig != null && mjConfig.IsEffect;
            spPvpChecked.alpha = !isEffct ? 0 : 1;
            gear1.duration = 2f;
            gear2.duration = 2f;
        }
        else {
            // Leaving PvP after having entered it: the same condition as on close shows the
            // confirm panel, here with a no-op callback, and the flag is cleared so the prompt
            // appears once.
            if (shouldCheckConfirm) {
                int mojingPvPNum = mHero.MoJingList_PvP.Count;
                MoJingConfig mjConfig = mHero.MoJingConfigList.Find(c => c.Type == MoJingConfigType.PvP);
                if (mjConfig != null
                    && !mjConfig.IsEffect
                    && mojingPvPNum >= 1) {
                    MoJingSetChoosePanel panel = SetPVPMoJingConfirmPanel;
                    panel.SetPVPCloseTip(mHero, () => { });
                    UnityHelper.SetGOActive(panel, true);
                }
                shouldCheckConfirm = false;
            }
            gear1.duration = 10f;
            gear2.duration = 10f;
        }
    }

    /// <summary>
    /// Requests the opposite of the current PvP effect flag. With the confirm preference set, the
    /// request is sent directly; otherwise the confirm panel is shown with that value. Nothing
    /// local changes here, because RenewPVPConfig applies the result from the MoJingConfigRenew
    /// observer.
    /// </summary>
    private void OnPVPTabChange(GameObject go) {
        if (mHero == null) {
            return;
        }

        MoJingConfig mjConfig = mHero.MoJingConfigList.Find(c => c.Type == MoJingConfigType.PvP);

        if (mjConfig != null) {
            if (OperateConfirmHelper.GetConfirm(OperateConfirmType.SetMoJingAffect)) {
                ClientHelper.SendRequest(this, GameRequestType.SetMoJingConfigAffect, mHero.HeroID, !mjConfig.IsEffect);
            } else {
                UnityHelper.SetGOActive(SetPVPMoJingConfirmPanel, true);
                SetPVPMoJingConfirmPanel.RenewData(mHero, !mjConfig.IsEffect);
            }
        }
    }

    public void PVPTableAnimCallback() {
    }
    #endregion

    #region Btns Actions
    /// <summary>
    /// Runs when the position board's tab changes. It clears the selection, then either resets the
    /// suit filter for Unknown or selects the matching slot: an empty slot gets highlighted, and a
    /// filled slot shows its detail.
    /// </summary>
    private void onSortResetHandler(int tabValue) {
        if (curHeroMJItem != null) {
            curHeroMJItem.ShowDetail = false;
            curHeroMJItem = null;
        }
        if (curEmptyItem != null) {
            curEmptyItem.IsSelected = false;
        }

        if (tabValue == (int)MoJingType.Unknown) {
            mSuitID = 0;
            suitBoard.RefreshData(mSuitID, 0);
        }
        else {
            MojingItem item = listHeroMojingItem.Find(t => (int)t.Type == tabValue);
            if (item == null) {
                return;
            }
            if (item.mMojing == null) {
                MoJingEmptyItem emptyItem = listEmptyItem.Find(t => (int)t.Type == tabValue);
                if (emptyItem != null) {
                    emptyItem.IsSelected = true;
                    curEmptyItem = emptyItem;
                }
            }
            else {
                curHeroMJItem = item;
                curHeroMJItem.ShowDetail = true;
            }
        }
    }

    /// <summary>
    /// Clicks on board list items. They clear the new mark, then materials open the charge panel
    /// and other items open the detail panel.
    /// </summary>
    private void OnItemClickHandler(GameObject go) {
        MoJingListItem listItem = go.GetComponent<MoJingListItem>();
        if (listItem == null || listItem.myMojing == null) {
            return;
        }

        HeroUIHelper.ClearNew(listItem.myMojing.UniqueID);
        listItem.IsNew = false;

        if (listItem.myMojing.IsMaterial) {
            UnityHelper.SetGOActive(ChargeEnergyCtx, true);
            ChargeEnergyCtx.RenewData(listItem.myMojing);
        }
        else {
            UnityHelper.SetGOActive(DetailContent, true);
            DetailContent.RenewData(mHero, _configType, listItem.myMojing, true);
        }
    }

    /// <summary>
    /// Pressing a filled slot shows its tip and releasing hides it. An empty slot gets no tip.
    /// </summary>
    private void OnHeroMojingItemPress(MojingItem item, bool isPress) {
        if (isPress) {
            if (item != null && item.mMojing != null) {
                Tip.ShowMoJingTip(item.mMojing, mHero, item.gameObject, TipPosition.Crosswise, true, _configType);
            }
        }
        else {
            Tip.Hide();
        }
    }

    private void onHeroMJItemDetailHandler(MojingItem item) {
        UnityHelper.SetGOActive(DetailContent, true);
        DetailContent.RenewData(mHero, _configType, item.mMojing, true);
    }

    /// <summary>
    /// Selecting a slot deselects the previous slot and empty slot, then syncs the position board
    /// and the suit filter to this slot's type and SuitID.
    /// </summary>
    private void OnHeroMoJingItemClick(MojingItem item) {
        // 处理之前/当前的item
        if (curHeroMJItem != null) {
            curHeroMJItem.ShowDetail = false;
        }
        if (curEmptyItem != null) {
            curEmptyItem.IsSelected = false;
        }

        if (item != null) {
            curHeroMJItem = item;
            curHeroMJItem.ShowDetail = true;

            positionBoard.RefreshTab(item.Type);

            mSuitID = item.SuitID;
            suitBoard.RefreshData(mSuitID, (int)item.Type);
        }
    }

    /// <summary>
    /// Clears every selection and resets both boards to no filter.
    /// </summary>
    private void onBgClick(GameObject go) {
        if (curHeroMJItem != null) {
            curHeroMJItem.ShowDetail = false;
            curHeroMJItem = null;
        }
        if (curEmptyItem != null) {
            curEmptyItem.IsSelected = false;
        }

        mSuitID = 0;
        suitBoard.RefreshData(mSuitID, 0);
        positionBoard.RefreshTab(MoJingType.Unknown);
    }

    /// <summary>
    /// Moves the empty-slot highlight. Boards are refreshed only while active, and the suit filter
    /// is reset because an empty slot has no suit.
    /// </summary>
    private void onEmptyItemClick(GameObject go) {
        MoJingEmptyItem itemSelect = go.GetComponent<MoJingEmptyItem>();
        if (itemSelect == null) {
            return;
        }
        if (curEmptyItem != null) {
            curEmptyItem.IsSelected = false;
        }
        curEmptyItem = itemSelect;
        curEmptyItem.IsSelected = true;

        if (positionBoard.isActiveAndEnabled) {
            positionBoard.RefreshTab(itemSelect.Type);
        }

        mSuitID = 0;
        if (suitBoard.isActiveAndEnabled) {
            suitBoard.RefreshData(mSuitID, (int)itemSelect.Type);
        }      
    }

    /// <summary>
    /// Refuses at the capacity cap, sends players who cannot pay to the RMB shop, and otherwise
    /// confirms. The cost grows from the number of previous purchases through FormulaHelper.
    /// </summary>
    private void onExtendClick(GameObject go) {
        int mojingBagNum = LocalCache.Gamer.HeroData.BuyMoJingBagNum + GlobalVar.MoJingBagNumber;
        if (mojingBagNum >= GlobalVar.MoJingBagNumberMax) {
            UIManager.ShowTransMessage(this, "Msg_MojingBuyMax", false);
            return;
        }

        int buyCost = FormulaHelper.GetBuyMoJingBagCost(LocalCache.Gamer.HeroData.BuyMoJingBagTimes);

        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, buyCost)) {
            UIManager.OpenRMBShop();
            return;
        }
        string spaceNumber = string.Format(TranslationHelper.Translate("Msg_MojingBuyTip1"), GlobalVar.MoJingBagIncreaseNumber);
        Confirm.Show(TranslationHelper.Translate("Msg_MojingBuySpace"), spaceNumber, GameValueType.RMB, buyCost, onBuyMoJingBagConfirm, onBuyMoJingBagCancel);
    }

    private void onBuyMoJingBagConfirm() {
        // Clears the ignore flag before the purchase request. OnBuyMoJingBag updates the counter.
        LocalCache.Gamer.IsIgnoreExpandMojingBag = false;
        ClientHelper.SendRequest(this, GameRequestType.BuyMoJingBag);
    }

    private void onBuyMoJingBagCancel() {

    }

    private void onQuestClick(GameObject go) {
        string rule = TranslationHelper.Translate("Msg_MOJINGRULES");
        Tip.ShowNormalTip(string.Empty + TranslationHelper.Translate("Msg_MJSM") + string.Empty, rule, go);
    }

    private void onLeftClick(GameObject go) {
        switchHero(-1);
    }

    private void onRightClick(GameObject go) {
        switchHero(1);
    }

    private void onForgeClick(GameObject go) {
        UnityHelper.SetGOActive(ForgeMJContent, true);
        ForgeMJContent.RenewData();
    }

    private void onBatchSellClick(GameObject go) {
        UnityHelper.SetGOActive(SellContent, true);
        SellContent.RenewData();
    }
    #endregion

    #region Notify Methods
    [Observer(GameLogType.MoJingHeroChange)]
    public void OnMoJingHeroChange(GameEvent evt) {
        int heroID = evt.GetInt(0);
        if (mHero != null && mHero.HeroID == heroID) { // 装备墨晶状态变化：刷新
            RenewData();
        }

        if (_detailContent != null && _detailContent.isActiveAndEnabled) {
            _detailContent.Close(null);
        }
    }

    [Observer(GameLogType.MoJingBagChange)]
    public void OnMoJingBagChange(GameEvent evt) {
        if (mHero == null) {
            return;
        }

        RenewData();
    }

    [Observer(GameLogType.HeroMoJingSuitRenew)]
    public void OnMoJingSuitRenew(GameEvent evt) {
        int heroID = evt.GetInt(0);
        MoJingConfigType type = evt.GetObj<MoJingConfigType>(1);
        if (mHero != null && mHero.HeroID == heroID) {
            RenewData();
        }

        if (_detailContent != null) {
            _detailContent.RenewData();
        }
    }

    [Observer(GameLogType.MoJingRenew)]
    public void OnMoJingRenew(GameEvent evt) {
        // 注：RenewData 里面会刷新套装属性
        int heroID = evt.GetInt(0);
        MoJing mojing = evt.GetObj<MoJing>(1);
        MoJingConfigType type = evt.GetObj<MoJingConfigType>(2);
        RenewData();
    }

    [Observer(GameLogType.MoJingBuyBag)]
    public void OnBuyMoJingBag(GameEvent evt) {
        RenewBagSpace();
    }

    [Observer(GameLogType.MoJingConfigRenew)]
    public void OnMoJingConfigRenew(GameEvent evt) {
        int heroID = evt.GetInt(0);

        MoJingConfigType type = evt.GetObj<MoJingConfigType>(1);

        bool isEffect = evt.GetBool(2);
        RenewPVPConfig(heroID, isEffect);
        List<MoJing> listHeroMoJing = HeroHelper.GetMoJingList(mHero, _configType);
        renewMojingData(listHeroMoJing);
    }

    [Observer(GameLogType.MoJingForge)]
    public void OnForgeKeyReturn(GameEvent evt) {
        if (mHero == null) {
            return;
        }

        RenewData();
    }
    #endregion

    #region Content
    /// <summary>
    /// Each panel is created under this window on first access and reused afterwards. Detail, forge
    /// and suit-form panels start hidden; the confirm, charge and sell panels are not hidden on
    /// creation, and callers activate them.
    /// </summary>
    public MoJingDetailContent DetailContent {
        get {
            if (_detailContent == null) {
                _detailContent = UnityHelper.CreateContent<MoJingDetailContent>(this, "UI/Components/Hero/MoJing/MoJingDetailContent", this.transform);
                UnityHelper.SetGOActive(_detailContent, false);
            }
            return _detailContent;
        }
    }

    public MoJingForgeContent ForgeMJContent {
        get {
            if (_forgeMJContent == null) {
                _forgeMJContent = UnityHelper.CreateContent<MoJingForgeContent>(this, "UI/Components/Hero/MoJing/MoJingForgeContent", this.transform);
                UnityHelper.SetGOActive(_forgeMJContent, false);
            }
            return _forgeMJContent;
        }
    }

    public MoJingSetChoosePanel SetPVPMoJingConfirmPanel {
        get {
            if (_setPvPMoJingConfirmPanel == null) {
                _setPvPMoJingConfirmPanel = UnityHelper.CreateContent<MoJingSetChoosePanel>(this, "UI/Components/Hero/MoJing/MoJingSetChoosePanel", this.transform);
            }
            return _setPvPMoJingConfirmPanel;
        }
    }

    public MoJingSuitFormContent SuitFromContent {
        get {
            if (_suitFromContent == null) {
                _suitFromContent = UnityHelper.CreateContent<MoJingSuitFormContent>(this, "UI/Components/Hero/MoJing/MoJingSuitFormContent", this.transform);
                UnityHelper.SetGOActive(_suitFromContent, false);
            }
            return _suitFromContent;
        }
    }

    private MoJingChargeEnergyContent ChargeEnergyCtx {
        get {
            if (_chargeEnergyContent == null) {
                _chargeEnergyContent = UnityHelper.CreateContent<MoJingChargeEnergyContent>(this, "UI/Components/Hero/MoJing/MoJingChargeEnergyContent", this.transform);
            }
            return _chargeEnergyContent;
        }
    }

    private MoJingSellContent SellContent {
        get {
            if (_sellContent == null) {
                _sellContent = UnityHelper.CreateContent<MoJingSellContent>(this, "UI/Components/Hero/MoJing/MoJingSellContent", this.transform);
            }
            return _sellContent;
        }
    }
    #endregion
}
