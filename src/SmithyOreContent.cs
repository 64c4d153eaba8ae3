/*
 * Lets the player pick an ore and a duration index for a smithy reserve queue slot, then confirm
 * the choice. When a tab is checked, OnTabChange resets the panel and rebuilds that tab's ore
 * list. _refreshOreList then selects an ore: the cached LocalCache.SmithyOreItem in auto mode,
 * otherwise the choice saved per gamer and tab. OnItemClickHandler fills the duration popup,
 * renewStatus prices the button from the popup's index, and renewDropItem shows the rewards.
 * Confirm passes the item ID, duration index and QueueIndex to OnSelectAction, saves the choice
 * outside novice mode and hides the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class SmithyOreContent : EffectAnimator {
    /// <summary>
    /// OreListParent
    /// </summary>
    public UIGrid             gridOreOuter;

    /// <summary>
    /// Tabs are reached both by list index (0 and 1) and by Value. Value 2 requests the special ore
    /// list in _refreshOreList.
    /// </summary>
    public List<TabButtonBase> listTabs;

    /// <summary>
    /// txtDefaultTips
    /// </summary>
    public UILabel txtDefaultTips;

    /// <summary>
    /// BoardRewardsParent
    /// </summary>
    public Transform         transReward;

    /// <summary>
    /// Reward slots. Normal ores fill up to the first five drops in order; special ores use only
    /// slot 0.
    /// </summary>
    public List<CostItemIcon> listRewardIcon;
    public UIGrid             rewardOuter;

    /// <summary>
    /// ChooseTimePop
    /// </summary>
    public UIPopupList popWorkTime;

    /// <summary>
    /// ChooseTimePrefix
    /// </summary>
    public UILabel txtChooseTimePrefix;

    /// <summary>
    /// PrefixBoardRewards
    /// </summary>
    public UILabel txtRewardPrefix;

    public UILabel txtRequireTime;

    /// <summary>
    /// SureBtn
    /// </summary>
    public CostValueButton BtnConfirm;

    public ButtonBase BtnLoked;
    private SmithyOreItem currentItem;

    /// <summary>
    /// Receives the ore item ID, the duration index (always 0 for special ores) and QueueIndex when
    /// confirm is pressed.
    /// </summary>
    public Action<int, int, int> OnSelectAction;

    /// <summary>
    /// 储备类型
    /// </summary>
    private int mode;

    /// <summary>
    /// Set by RefreshDisplay. While it is true, _refreshOreList looks for the cached ore instead of
    /// the saved or first one. It is cleared once an ore is auto-selected, or when neither tab
    /// holds it.
    /// </summary>
    private bool bAuto;

    /// <summary>
    /// Ore item components that UnityHelper.ReShow reuses across tabs. Their order follows the
    /// level-sorted source list.
    /// </summary>
    private List<SmithyOreItem> list_cache_item = new List<SmithyOreItem>();
    /// <summary>
    /// Passed through unchanged to OnSelectAction on confirm.
    /// </summary>
    public int QueueIndex = -1;

    /// <summary>
    /// 储备类型
    /// </summary>
    private int curTab = 1;

    /// <summary>
    /// 储备类型列表
    /// </summary>
    private List<string> timeList = new List<string>();

    private void Start() {
        UIEventListener.Get(BtnConfirm.gameObject).onClick = OnConfirmClick;

        // The tab with Value 2 is shown only while equip remould is open. The tab at list index 1
        // gets the special-reserve lock state and the lock-click callback.
        UnityHelper.SetGOActive(listTabs.Find(t => t.Value == 2), GlobalVar.IsEquipRemouldOpen);

        gridOreOuter.Reposition();
        listTabs.Get(1).LockTabChangeAction = onTabLockClick;
        listTabs.Get(1).Locked              = SystemLockHelper.IsSystemLock(SystemType.SmithySpecialReserve, false);
    }

    /// <summary>
    /// Every tab is unchecked and then index 0 is checked. OnTabChange returns early for unchecked
    /// tabs, so only a checked tab resets the panel and rebuilds its list. The confirm button
    /// starts disabled here.
    /// </summary>
    public void RefreshDisplay(bool isAuto = false) {
        reset();
        bAuto = isAuto;
        UIHelper.SetButtonEnable(BtnConfirm.gameObject, false, false);
        listTabs.ForEach(t => {
            t.Checked = false;
        });
        listTabs.Get(0).Checked = true;
    }

    /// <summary>
    /// An ID of 0, or an ID not in the current list, does nothing and leaves bAuto set. A found ore
    /// is selected with the given mode, and auto mode then ends.
    /// </summary>
    private void autoSelectOre(int itemID, int mode = 0) {
        if (itemID == 0) return;
        var item = list_cache_item.Find(t => t.ItemID == itemID);
        if (item == null) return;
        OnItemClickHandler(item, mode);
        bAuto = false;
    }

    private void _refreshOreList(int tab) {
        // Tab 2 requests the special ores and any other value the normal ones. The list is sorted
        // by required level, lowest first.
        var srcList = SmithyUIHelper.GetSmithyOreList(tab == 2);
        var newList = srcList.OrderBy(t => t.Data.RequireLevel).ToList();
        UnityHelper.ReShow(list_cache_item, newList, _getItem);
        UnityHelper.RepositionUITable(gridOreOuter.gameObject);
        // Auto mode: if the cached ore is not on this tab, check the other tab, whose OnTabChange
        // looks again. If neither tab holds it, bAuto is cleared before going back to the first
        // tab, which then selects as in manual mode.
        if (bAuto) {
            var oreItem = list_cache_item.Find(t => t.ItemID == LocalCache.SmithyOreItem);
            if (oreItem == null) {
                //原料没有缓存
                if (tab == 1) {
                    listTabs.Get(1).Checked = true;
                } else if (tab == 2) {
                    bAuto = false;
                    listTabs.Get(0).Checked = true;
                }
            } else {
                autoSelectOre(LocalCache.SmithyOreItem);
            }
        } else {
            // After reset, currentItem is null. On a tab change this picks the ore saved for this
            // gamer and tab, falling back to the first item when nothing is saved, when in novice
            // mode, or when the saved ID is not in this list.
            if (currentItem == null) {
                var firstItem = list_cache_item.Get(0);
                if (!NoviceManager.InNovice() && LocalStorage.HasKey(LocalStorageType.SmithyChooseOre, LocalCache.Gamer.GamerID + "_" + curTab)) {
                    var itemID = (int) LocalStorage.Load<int>(LocalStorageType.SmithyChooseOre, LocalCache.Gamer.GamerID + "_" + curTab);
                    firstItem = list_cache_item.Find(t => t.ItemID == itemID);
                    firstItem = firstItem != null ? firstItem : list_cache_item.Get(0);

                }
                currentItem = firstItem;
            }
            OnItemClickHandler(currentItem);
        }
    }

    /// <summary>
    /// 重置界面
    /// </summary>
    private void reset() {
        currentItem           = null;
        popWorkTime.value     = "4" + TranslationHelper.Translate("Msg_XS") + string.Empty;
        currentItem           = null;
        UIHelper.SetButtonEnable(BtnConfirm.gameObject, true, false);
        UnityHelper.SetGOActive(txtDefaultTips, true);
        transReward.localScale = Vector3.zero;
        UnityHelper.SetGOActive(txtChooseTimePrefix, false);
        UnityHelper.SetGOActive(txtRequireTime, false);

        for (var i = 0; i < list_cache_item.Count; i++) {
            list_cache_item.Get(i).Selected = false;
        }
    }

    /// <summary>
    /// 获取奖励列表
    /// </summary>
    private void renewDropItem() {
        // Requires currentItem to be set. With no OreData it only shows the default tip and
        // collapses the rewards.
        if (currentItem.OreData != null) {
            UnityHelper.SetGOActive(txtDefaultTips, false);
            transReward.localScale = Vector3.one;
            if (currentItem.OreData.IsSpecial == false) {
                var dropGroup = SourceCache<ItemDropGroupSource>.GetSource(currentItem.OreData.DropGroupID);
                // Up to five drops ordered by item ID, with amounts scaled by the currently
                // selected duration.
                var items     = ItemDropHelper.GetAllDropItemList(dropGroup).OrderBy(t => t.ItemID).Take(5).ToList();
                // A SelectIndex of -1 falls through to the default ratio of 1.
                var ratio = GetReserveRewardRatio(SelectIndex);
                for (var i = 0; i < listRewardIcon.Count; i++) {
                    var icon = listRewardIcon.Get(i);
                    if (items.Count > i) {
                        var dropItem = items.Get(i);
                        // The icon's own count is zeroed and the amount is written as text
                        // instead, so the scaled maximum can be shown.
                        dropItem.Number = 0;
                        icon.Item.SetData(dropItem); //要显示别的数量，需要使用Item

                        var dropData = dropGroup.DropList.Find(t => t.ItemID == dropItem.ItemID);
                        if (dropData != null) {
                            // Floor of MaxNumber times the ratio. For example, MaxNumber 3 at
                            // index 2 gives 3 × 4.5 = 13.5, shown as 13.
                            var maxNumber = (int) Math.Floor(dropData.MaxNumber * ratio);
                            icon.Item.SetItemNumber(UIHelper.NumberToText(maxNumber));
                        } else {
                            icon.Item.SetItemNumber(UIHelper.NumberToText(1));
                        }


                        icon.Item.NeedNum = true;
                        icon.Item.ShowTip = true;
                        // Removes any handlers added while a special ore was shown, so these icons
                        // do not open material sources.
                        UIEventListener.Get(icon.gameObject).onClick -= onDropItemClick;
                        UIEventListener.Get(icon.gameObject).onTooltip -= onDropItemToolTip;
                        UnityHelper.SetGOActive(icon, true);
                    } else {
                        UnityHelper.SetGOActive(icon, false);
                        icon.Item.ShowTip = false;
                    }
                }
                rewardOuter.Reposition();
            } else {
                listRewardIcon.ForEach(t => UnityHelper.SetGOActive(t, false));
                //奖励只有1个
                var item = new Item(currentItem.OreData.ItemID, currentItem.OreData.UseNumber);
                var icon = listRewardIcon.Get(0);
                UnityHelper.SetGOActive(icon, true);
                icon.Item.SetData(item);

                var old = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, item.ItemID);
                // The owned count is red when below the needed number and green otherwise; owning
                // 3 of 5 shows a red 3 over 5.
                var c   = old < item.Number ? Color.red : Color.green;
                var s   = string.Format("[{0}]{1}[-]/{2}", c.EncodeColor(), old, item.Number);
                icon.Item.SetItemNumber(s);
                icon.Item.NeedNum = true;
                icon.Item.ShowTip = false;
                // Removing before adding keeps exactly one of each handler, however many times
                // this runs.
                UIEventListener.Get(icon.gameObject).onClick -= onDropItemClick;
                UIEventListener.Get(icon.gameObject).onTooltip -= onDropItemToolTip;
                UIEventListener.Get(icon.gameObject).onClick += onDropItemClick;
                UIEventListener.Get(icon.gameObject).onTooltip += onDropItemToolTip;

                rewardOuter.Reposition();
            }
        } else {
            UnityHelper.SetGOActive(txtDefaultTips, true);
            transReward.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// 刷新原材料控制开关
    /// </summary>
    /// <param name="item"></param>
    private void renewStatus(ReserveItem item) {
        // Below the required level, the confirm button is swapped for a locked button showing that
        // level. In that case mode and cost are left as they were.
        var levelValid = LocalCache.Gamer.Level >= item.Data.RequireLevel;
        if (!levelValid) {
            UnityHelper.SetGOActive(BtnConfirm, false);
            UnityHelper.SetGOActive(BtnLoked, true);
            BtnLoked.Label.text = string.Format(string.Empty + TranslationHelper.Translate("Msg_XY") + "Lv.{0}", item.Data.RequireLevel);
            renewDropItem();
            return;
        }

        UnityHelper.SetGOActive(BtnConfirm, true);
        UnityHelper.SetGOActive(BtnLoked, false);
        // The popup's current index becomes the duration index used for cost here and sent on
        // confirm.
        mode = SelectIndex;
        var cost = GetReserveCost(item.CostValue, mode);
        BtnConfirm.RenewBtn(item.CostType, cost, 0);
        if (item.IsSpecial) {
            // Special ores also need every item in CostItemList, on top of whatever enable state
            // RenewBtn left.
            BtnConfirm.SetButtonEnable(BtnConfirm.BtnBase.GetEnable && ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, currentItem.OreData.CostItemList), false);
        }
        renewDropItem();
    }

    private void onTabLockClick(int value) {
        if (value == 2) {
            if (SystemLockHelper.IsSystemLock(SystemType.SmithySpecialReserve, true)) {
                return;
            }
        }
    }

    /// <summary>
    /// 显示详情
    /// </summary>
    /// <param name="item"></param>
    /// <param name="mode"></param>
    private void OnItemClickHandler(SmithyOreItem item, int mode = 2) {
        if (item == null) return;
        if (currentItem != null) currentItem.Selected = false;
        currentItem          = item;
        currentItem.Selected = true;

        if (currentItem.OreData != null) {
            mode = 2;
            if(NoviceManager.InNovice()){
                mode = 0;
            }
            if (!NoviceManager.InNovice() && LocalStorage.HasKey(LocalStorageType.SmithyChooseOre, LocalCache.Gamer.GamerID + "_" + curTab)) {
                var itemID = (int) LocalStorage.Load<int>(LocalStorageType.SmithyChooseOre, LocalCache.Gamer.GamerID + "_" + curTab);
                if (itemID == currentItem.ItemID) {
                    mode = (int) LocalStorage.Load<int>(LocalStorageType.SmithyChooseOreTime, LocalCache.Gamer.GamerID + "_" + curTab);
                }
            }
            // renewReseveTime must run before renewStatus, because renewStatus reads SelectIndex
            // from the popup value set here.
            renewReseveTime(mode);
            renewStatus(currentItem.OreData);
            renewDropItem();
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SmithyOreChoose);
        }
    }

    /// <summary>
    /// 确定开始储备
    /// </summary>
    /// <param name="go"></param>
    private void OnConfirmClick(GameObject go) {
        if (currentItem != null && OnSelectAction != null) {
            // Special ores always send duration index 0, matching their fixed duration.
            OnSelectAction(currentItem.ItemID, !currentItem.OreData.IsSpecial ? mode : 0, QueueIndex);
            if(!NoviceManager.InNovice()){
                LocalStorage.Save<int>(LocalStorageType.SmithyChooseOre, currentItem.ItemID, LocalCache.Gamer.GamerID + "_" + curTab);
                LocalStorage.Save<int>(LocalStorageType.SmithyChooseOreTime, mode, LocalCache.Gamer.GamerID + "_" + curTab);
            }
        } else {
            // With no selection or no listener, a message is shown and the panel stays open.
            UIManager.ShowMessage(this, TranslationHelper.GetClientText("OreNotSelected"), false);
            return;
        }

        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Re-prices the confirm button and rescales the reward amounts for the newly chosen duration.
    /// </summary>
    public void OnPopChange() {
        if (currentItem != null && currentItem.OreData != null) {
            renewStatus(currentItem.OreData);
        }
    }

    public void OnTabChange(TabButtonBase tab) {
        if (!tab.Checked) return;

        switch (tab.Value) {
            case 1:
                txtRewardPrefix.SetTransText("Msg_PTCLRLTS");
                break;
            case 2:
                txtRewardPrefix.SetTransText("Msg_TSCLRLTS");
                break;
        }
        // Clearing the selection before curTab changes lets _refreshOreList choose the saved or
        // first ore for the new tab.
        reset();
        curTab = tab.Value;
        _refreshOreList(tab.Value);
    }

    /// <summary>
    /// 点击物品奖励
    /// </summary>
    /// <param name="go"></param>
    private void onDropItemClick(GameObject go) {
        if (currentItem == null || currentItem.OreData == null) return;
        // Opens the material source view for the special ore itself, with its UseNumber.
        var plDropItem = new MaterialItem {ItemID = currentItem.OreData.ItemID, Number = currentItem.OreData.UseNumber};

        UIManager.OpenMaterialFromList(plDropItem);
    }

    /// <summary>
    /// 点击物品奖励tooltip
    /// </summary>
    /// <param name="go"></param>
    /// <param name="isToolTip"></param>
    private void onDropItemToolTip(GameObject go, bool isToolTip) {
        if (currentItem == null || currentItem.OreData == null) return;
        if (isToolTip) {
            // The tip shows one unit of the ore; a false isToolTip hides it.
            var item = new Item(currentItem.OreData.ItemID, 1);
            Tip.ShowItemTip(item, go,TipPosition.Crosswise);
        } else {
            Tip.Hide();
        }
    }

    private SmithyOreItem _getItem(int index) {
        var go = UnityHelper.CreateComponent<SmithyOreItem>(list_cache_item, index,
            "UI/Components/Smithy/SmithyOreItem", gridOreOuter.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale    = Vector3.one;
        // Clicks on each ore are routed to OnItemClickHandler with its default mode.
        go.OnSelect                = OnItemClickHandler;
        return go;
    }

    /// <summary>
    /// 显示储备时长
    /// </summary>
    /// <param name="mode"></param>
    private void renewReseveTime(int mode) {
        var item = currentItem.OreData;
        if (item == null) {
            return;
        }

        // Special ores show one fixed duration (index 0) as a label. Normal ores fill the popup
        // with the durations for indexes 0, 1 and 2.
        if (item.IsSpecial) {
            //固定时长
            UnityHelper.SetGOActive(txtRequireTime, true);
            UnityHelper.SetGOActive(txtChooseTimePrefix, false);
            txtRequireTime.text = TranslationHelper.Translate("Msg_HAOSHI") + ":" + TimeHelper.GetRemainTimeStr5(GetReserveDuration(item.Duration, 0));
        } else {
            //可选时长
            UnityHelper.SetGOActive(txtRequireTime, false);
            UnityHelper.SetGOActive(txtChooseTimePrefix, true);
            timeList.Clear();
            timeList.Add(TimeHelper.GetRemainTimeStr5(GetReserveDuration(item.Duration, 0)));
            timeList.Add(TimeHelper.GetRemainTimeStr5(GetReserveDuration(item.Duration, 1)));
            timeList.Add(TimeHelper.GetRemainTimeStr5(GetReserveDuration(item.Duration, 2)));
            popWorkTime.items = timeList;
            popWorkTime.value = timeList.Get(mode); //显示上次选择的储备类型
        }
    }

    /// <summary>
    /// 选择项的索引
    /// </summary>
    private int SelectIndex {
        // Matches by text, so it returns -1 when the popup value is not in timeList. The cost,
        // duration and ratio helpers treat -1 like index 0. If two durations format to the same
        // string, the first index wins.
        get { return timeList.FindIndex(t => t == popWorkTime.value); }
    }

    /// <summary>
    /// 获取储备费用
    /// </summary>
    /// <param name="baseCost"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    private int GetReserveCost(int baseCost, int mode) {
        // Base 100 gives 100, 200 or 500 for indexes 0, 1 and 2. Any other index, including -1,
        // uses the base cost.
        switch (mode) {
            case 1:
                //中级消耗 2倍
                return baseCost * 2;
            case 2:
                //高级消耗 5倍
                return baseCost * 5;
            case 0:
            default:
                //初级消耗 1倍
                return baseCost;
        }
    }

    /// <summary>
    /// 获取储备时长
    /// </summary>
    /// <param name="baseDuration"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    private int GetReserveDuration(int baseDuration, int mode) {
        // Base 60 gives 60, 240 or 600 for indexes 0, 1 and 2; any other index returns the base.
        switch (mode) {
            case 1:
                //中级时长 4倍
                return baseDuration * 4;
            case 2:
                //高级时长 10倍
                return baseDuration * 10;
            case 0:
            default:
                //初级时长 1倍
                return baseDuration;
        }
    }

    /// <summary>
    /// 获取奖励倍率系数
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    private double GetReserveRewardRatio(int mode) {
        // Multiplies drop maximums in renewDropItem. Index 0 or any unknown index returns 1, so
        // rewards show the base maximum.
        switch (mode) {
            case 1:
                //中级
                return 2.5;
            case 2:
                //高级
                return 4.5;
            case 0:
            default:
                //初级
                return 1;
        }
    }
}
