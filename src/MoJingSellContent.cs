/*
 * Lets the player choose mojing to sell and sends the sale request. RenewData shows one order item
 * per entry of HeroUIHelper.GetSellMoJingList and clears the selection. Single picks arrive
 * through onItemClickHandler and batch picks through the quality panel; both update cacheSellList
 * and then recount the shown count and price. While enabled the panel is bound to ClientNotifier,
 * so a MoJingBagChange event rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Framework;

public class MoJingSellContent : EffectAnimator
{
    public GameObject OrderItemPrefab;
    public UILabel txtMoJingNum;
    public UILabel txtSellNum;
    public UILabel txtGainMoney;
    public ButtonBase btnBatchChoose;
    public ButtonBase btnConfirmSell;
    public UITable tableItemOuter;
    public UIScrollView itemScroller;

    private EquipQualityPanel _equipQualityPanel;
    private List<MoJing_UI> cacheSellList = new List<MoJing_UI>();

    public List<MoJingSellOrderItem> listCacheItem = new List<MoJingSellOrderItem>();

    void Start()
    {
        UIEventListener.Get(btnBatchChoose.gameObject).onClick = OnBatchChooseClick;
        UIEventListener.Get(btnConfirmSell.gameObject).onClick = onSellConfirmClick;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Bound here and unbound in OnDisable, so bag change events reach only an enabled panel.
        ClientNotifier.GetInstance().Bind<MoJingSellContent>(this);
        tableItemOuter.Reposition();
        // Turning the scroller off and on again reruns its Unity disable and enable handling after
        // the table has been repositioned.
        UnityHelper.SetGOActive(itemScroller, false);
        UnityHelper.SetGOActive(itemScroller, true);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind<MoJingSellContent>(this);
    }

    public void RenewData()
    {
        // Every pooled order item is hidden, and only the first sellDic.Count are shown again in
        // the loop. With 5 groups before and 3 now, items 3 and 4 stay hidden.
        cacheSellList.Clear();
        listCacheItem.ForEach(t =>
        {
            UnityHelper.SetGOActive(t, false);
        });

        Dictionary<int, List<MoJing_UI>> sellDic = HeroUIHelper.GetSellMoJingList();
        int index = 0;
        int sellCount = 0;
        foreach (var item in sellDic)
        {
            MoJingSellOrderItem orderItem = _getItem(index);
            UnityHelper.SetGOActive(orderItem, true);
            orderItem.SetData(item.Key, item.Value);
            // sellCount totals all groups, so groups of 3 and 4 show 7.
            sellCount += item.Value.Count;
            index++;
        }
        tableItemOuter.Reposition();
        itemScroller.ResetPosition();
        UIHelper.SetTransFormat(txtMoJingNum, "Msg_KCSMJSL",sellCount);
        // The picked count and the price restart at 0 because the selection was just cleared.
        UIHelper.SetTransFormat(txtSellNum, "{0}" + TranslationHelper.Translate("Msg_G"),0);
        txtGainMoney.text = "0";
    }

    private void setGaineMoney()
    {
        UIHelper.SetTransFormat(txtSellNum, "{0}" + TranslationHelper.Translate("Msg_G"), cacheSellList.Count);
        int value = cacheSellList.Sum(t => FormulaHelper.GetMoJingSellPrice(t));
        txtGainMoney.text = MathHelper.ToDigital(value);
    }

    private void onItemClickHandler(bool isChoose,MoJing_UI mojing)
    {
        if (isChoose)
        {
            // Matching on UniqueID keeps one entry per mojing, so choosing the same one twice does
            // not count its price twice.
            if (!cacheSellList.Has(t => t.UniqueID == mojing.UniqueID))
                cacheSellList.Add(mojing);
        }
        else
        {
            if (cacheSellList.Has(t => t.UniqueID == mojing.UniqueID))
                cacheSellList.Remove(mojing);
        }
        setGaineMoney();
    }

    private void OnBatchChooseClick(GameObject go)
    {
        EquipQualityPanel.Show(OnQualitySelect);
    }

    private void OnQualitySelect(Rarity rarity, bool lowerThenLevel)
    {
        // A batch pick replaces the selection: every order item is deselected, then adds its
        // mojing of the chosen rarity.
        cacheSellList.Clear();
        for (int i = 0, max = listCacheItem.Count; i < max; i++)
        {
            var item = CollectionHelper.Get(listCacheItem, i);
            item.SetSelect(false);
            cacheSellList.AddRange(item.GetMoJingList(rarity));
        }
        setGaineMoney();
    }

    private void onSellConfirmClick(GameObject go)
    {
        // At most the first 100 IDs are joined with ';', so IDs 11 and 12 give "11;12". With more
        // than 100 picked, the request is sent only from the alert's confirm callback; otherwise
        // it is sent at once. The sound plays right away in both cases.
        string uniqueIDs = string.Join(";", cacheSellList.Take(100).Select(t => t.UniqueID.ToString()).ToArray());
        if (cacheSellList.Count > 100)
        {
            Alert.Show(TranslationHelper.Translate("Msg_CSMJ"), TranslationHelper.Translate("Msg_CSMJTS"), () =>
            {
                // 只取前100个
                uniqueIDs = string.Join(";", cacheSellList.Take(100).Select(t => t.UniqueID.ToString()).ToArray());
                ClientHelper.SendRequest(this, GameRequestType.HeroSellMoJing, uniqueIDs);
            });
        }
        else
            ClientHelper.SendRequest(this, GameRequestType.HeroSellMoJing, uniqueIDs);
        
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SellOrEquipMoJing, false, string.Empty);
    }

    [Observer(GameLogType.MoJingBagChange)]
    public void OnMoJingBagChange(GameEvent evt)
    {
        RenewData();
    }

    public EquipQualityPanel EquipQualityPanel
    {
        get
        {
            if (_equipQualityPanel == null)
            {
                // Created under this transform on first use and reused after that.
                _equipQualityPanel = UnityHelper.CreateContent<EquipQualityPanel>(this, "UI/Components/Smithy/EquipQualityPanel", transform);
            }
            return _equipQualityPanel;
        }
    }

    #region Get Item Functions
    private MoJingSellOrderItem _getItem(int index)
    {
        // Each fetched item gets onItemClickHandler again, so reused and new items both report
        // picks here.
        MoJingSellOrderItem item = UnityHelper.CreateComponent<MoJingSellOrderItem>(listCacheItem, index, OrderItemPrefab, tableItemOuter.transform);
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.OnItemClickAction = onItemClickHandler;
        return item;
    }

    #endregion
}
