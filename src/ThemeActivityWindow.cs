/*
 * Main window for a theme activity collection. It holds a tab bar with one tab per activity plus
 * fixed shop and gift-pack tabs, a quest, shop or gift board for the chosen tab, the date range, a
 * banner and the exchange item count. Prepare binds to notifications, shows cached data, and asks
 * the server for fresh data. The server's answer and objective, reward and deposit events then
 * call renewData or renewCost again. Quest tabs store the activity ID in Value, while the shop and
 * gift tabs use the two constants, so activity IDs must not equal them.
 */
using UnityEngine;
using Destiny.Game;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
public class ThemeActivityWindow : WindowBase {

    const int SHOP_ID = 999;

    const int THEME_PECK_ID = 1000;

    public UITexture bannerTexture;

    public UILabel txtActivityDate;

    public GameObject TabPrefab;

    public List<TabButtonBase> listTabs;

    public TabButtonBase tabBtnShop;
    public TabButtonBase tabBtnGift;

    public UIGrid gridTabOuter;

    public ThemeActivityQuestBoard questBoard;

    public ThemeActivityShopBoard shopBoard;

    public ThemeActivityGiftPeckBoard giftPeckBoard;

    public GameValueIcon iconCost;

    Item mCostItem;

    SpecialActivityCollection mCollection;

    TabButtonBase mTab;

    void Start() {
        OnReturn = (GameObject go) => {
            WindowManager.CloseWindow(windowType, true, true, true);
        };
        // Hovering the cost icon shows the exchange item's tip and leaving hides it. Nothing
        // happens before renewCost has built mCostItem.
        UIEventListener.Get(iconCost.gameObject).onTooltip = (GameObject go, bool isToolTip) => {
            if (mCostItem == null) { return; }

            if (isToolTip) {
                Tip.ShowItemTip(mCostItem, go, TipPosition.Crosswise, true);
            }
            else {
                Tip.Hide();
            }
        };
    }

    public override System.Collections.IEnumerator Prepare(params object[] vars) {
        ClientNotifier.GetInstance().Bind(this);
        // Collection 1 is the fallback when the player has no current collection; no query is sent
        // in that case.
        int collectionID = 1;
        if (LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Count > 0) {
            collectionID = LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Get(0);
            ClientHelper.SendRequest(this, GameRequestType.QuerySpecialActivityCollection, collectionID);
        }

        // Cached data is shown at once; the query's answer arrives through OnThemeActivityQuery
        // and calls renewData again.
        renewData(collectionID);
        return base.Prepare(vars);
    }

    void OnDestroy() {
        ClientNotifier.GetInstance().Unbind(this);

    }

    /// <summary>
    /// status = [n,peck_id]
    /// </summary>
    public override void Initialize(params object[] vars) {
        base.Initialize(vars);
        gridTabOuter.Reposition();
        // vars[0] selects the opening tab; THEME_PECK_ID opens the gift tab, and vars[1] then
        // names the pack whose detail is shown. Any other value shows the first quest tab.
        int status = vars.Length <= 0 ? 0 : (int)vars[0];
        if (status == THEME_PECK_ID) {
            tabBtnGift.Checked = true;
            int peck_id = vars.Length <= 1 ? 0 : (int)vars[1];
            if (mCollection != null) {
                giftPeckBoard.OpenItemDetail(mCollection, peck_id);
            }
        }
        else {
            if (mCollection != null) {
                questBoard.RenewData(mCollection, listTabs.Get(0).Value);
            }
        }
        

    }

    void renewData(int collectionID) {
        SpecialActivityCollection collection = LocalCache.Gamer.SpecialActivityCollectionList.Find(t => t.CollectionID == collectionID);
        // mCollection is stored even when null, so later handlers see that no collection was
        // found.
        mCollection = collection;
        if (collection == null || collection.Data == null) { return; }
        renewTabList(collection);
        // The quest board stays visible when nothing is selected yet or when the selected tab is
        // not shop or gift.
        bool questTab = mTab == null || (mTab.Value != SHOP_ID && mTab.Value != THEME_PECK_ID);
        UnityHelper.SetGOActive(questBoard, questTab);
        // On first load the first activity tab is checked. Afterwards the remembered tab is
        // checked again, because _getTab clears Checked on the tabs it returns.
        if (mTab == null) {
            listTabs.Get(0).Checked = true;
        }
        else {
            mTab.Checked = true;
            if (questTab) questBoard.RenewData(mCollection, mTab.Value);
        }
        // Argument 0 is the "Msg_YUE" text and 1 is the "Msg_RI" text, followed by the start and
        // end month and day. For example, with labels M and D, 3/5 to 3/12 gives "3M5D-3M12D".
        string date =string.Format("{2}{0}{3}{1}-{4}{0}{5}{1}",
            TranslationHelper.Translate("Msg_YUE"),
            TranslationHelper.Translate("Msg_RI"), 
            collection.StartTime.Month, collection.StartTime.Day,collection.EndTime.Month,collection.EndTime.Day);
        txtActivityDate.text =  TranslationHelper.Translate("Msg_HDSJ")+"："+ date;

        Texture2D texture = TextureLoadManager.GetTexture("UI/Texture/ThemeActivity/" + collection.Data.BackgroudImage, false);
        bannerTexture.mainTexture = texture;
        renewCost();
        renewQuestTabPoint();
    }

    void renewCost() {
        if (mCollection == null || mCollection.Data == null) return;
        // The player's count of the exchange item is read from the inventory and wrapped in an
        // Item for the icon and its tooltip.
        int itemCount = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, mCollection.Data.ExchangeItemID);
        mCostItem = new Item(mCollection.Data.ExchangeItemID, itemCount);
        iconCost.SetData(mCostItem);
    }


    /// <summary>
    /// Marks each tab whose activity has at least one progress at status 1, the same status the
    /// quest board requires for a reward claim. It reads the first current collection ID, not
    /// mCollection.
    /// </summary>
    void renewQuestTabPoint() {
        int collectionID = LocalCache.Gamer.CurrentSpecialActivityCollectionIDList.Get(0);
        SpecialActivityCollection collection = LocalCache.Gamer.SpecialActivityCollectionList.Find(t => t.CollectionID == collectionID);
        if (collection == null) return;
        for (int i = 0; i < listTabs.Count; i++) {
            TabButtonBase tab = listTabs.Get(i);
            List<ThemeActivityProgress_UI> sourceList = collection.ProgressList
            .Where(t => t.SourceID == tab.Value)           
            .Select(t => new ThemeActivityProgress_UI(collection, t)).ToList();
            tab.RefreshPoint(sourceList.Has(t => ThemeActivityHelper.GetThemeSpecialActivityStatus(t) == 1));
        }
    }

    void renewTabList(SpecialActivityCollection collection) {
        // Only activities flagged as part of the collection get a tab. Null entries are skipped
        // without advancing tabIdx, so the tabs stay contiguous.
        List<SpecialActivity> dataList = collection.SpecialActivityList.Where(t => t.Data.IsFromCollection).ToList();
        int tabIdx = 0;
        for (int i = 0, iMax = dataList.Count; i < iMax; i++) {
            SpecialActivity data = dataList.Get(i);
            if (data == null) continue;
            TabButtonBase tab = _getTab(tabIdx);
            UnityHelper.SetGOActive(tab, true);
            tab.SetText(data.Data.Name);
            tab.Value = data.SpecialActivityID;
            tabIdx++;
        }
        // Moving shop and then gift to the end keeps them after every activity tab, with gift
        // last.
        tabBtnShop.transform.SetAsLastSibling();
        tabBtnGift.transform.SetAsLastSibling();
        gridTabOuter.Reposition();
    }

    #region Action
    public void OnTabChange(TabButtonBase tab) {
        // Unchecked calls are ignored, so only the newly selected tab does any work.
        if (!tab.Checked) return;
        mTab = tab;
        // The quest board is hidden first; for a quest tab, its RenewData activates it again.
        UnityHelper.SetGOActive(questBoard, false);
        switch (tab.Value) {
            case SHOP_ID:
                shopBoard.RenewData(mCollection);
                break;
            case THEME_PECK_ID:
                giftPeckBoard.RenewData(mCollection);
                break;
            default:
                // true resets the scroll position because the tab changed.
                questBoard.RenewData(mCollection, tab.Value, true);
                break;
        }
    }
    #endregion

    [Observer(GameLogType.SpecialActivityCollectionQuery)]
    public void OnThemeActivityQuery(GameEvent evt) {
        int collectionID = evt.GetInt(0);

        renewData(collectionID);
    }
    [Observer(GameLogType.ObjectiveRenew)]
    public void ObectiveRenew(GameEvent evt) {
        if (mCollection != null) {
            renewData(mCollection.CollectionID);

        }
    }
    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnDepositRenew(GameEvent evt) {
        // Deposit changes only affect the exchange item count, so only the cost is refreshed.
        renewCost();
    }

    [Observer(GameLogType.RewardRemove)]
    [Observer(GameLogType.RewardAdd)]
    [Observer(GameLogType.RewardRemove_UniqueID)]
    [Observer(GameLogType.RewardHistoryAdd)]
    public void OnRewardRenew(GameEvent evt) {
        if (mCollection != null) {
            renewData(mCollection.CollectionID);
        }
    }

    #region Tab create

    TabButtonBase _getTab(int index) {
        // Tabs are created or reused from TabPrefab under the grid and start unchecked.
        TabButtonBase tab = UnityHelper.CreateComponent(listTabs, index, TabPrefab, gridTabOuter.transform);
        tab.Checked = false;


        return tab;
    }

    #endregion
}
