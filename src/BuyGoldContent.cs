/*
 * A gold (money) purchase dialog with single and ten-purchase buttons and a log of results.
 * RenewData works out the next cost, the gain and the remaining daily purchases, with the daily
 * limit raised by a technology buff. The ten-purchase click opens a confirm dialog, created on
 * first use, whose ConfirmAction calls BuyMoney(10). BuyMoney sends the request. The GamerBuyMoney
 * event carries a list of BuyMoneyReward, which rebuilds the log and refreshes the labels.
 */
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;
using Destiny.Core;

public class BuyGoldContent : EffectAnimator
{
    private BuyGoldTenContent _tenBuyContent;
    /// <summary>
    /// Created on first access as a child of this dialog, with ConfirmAction wired once at creation
    /// to buy ten times.
    /// </summary>
    public BuyGoldTenContent TenBuyContent
    {
        get
        {
            if (_tenBuyContent == null)
            {
                _tenBuyContent = UnityHelper.CreateContent<BuyGoldTenContent>(this, "UI/Components/Activity/BuyGoldTenContent", transform);               
                _tenBuyContent.ConfirmAction = () => { BuyMoney(10); };
            }
            return _tenBuyContent;
        }
    }

    public UILabel DailyTimesTxt;
    public UILabel CostTxt;
    public UILabel GainTxt;
    public UIWidget ColliderWidget;
    public UnityEngine.Transform ItemOuter;
    public UnityEngine.GameObject BtnBuy;
    public UnityEngine.GameObject BtnBuyTenth;

    /// <summary>
    /// Pool of log rows reused by index across purchases.
    /// </summary>
    private List<BuyGoldLogItem> listItems = new List<BuyGoldLogItem>();

    void Start()
    {
        ClientNotifier.GetInstance().Bind(this);
        UIEventListener.Get(BtnBuy).onClick = OnBuyClick;
        UIEventListener.Get(BtnBuyTenth).onClick = OnTenBuyClick;

        // The log collider has no height until the first purchase result arrives.
        ColliderWidget.height = 0;
    }

    private void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);

    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (WindowManager.OnWindowOpenOrClose != null)
            WindowManager.OnWindowOpenOrClose(WindowType.None, true);
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        if (WindowManager.OnWindowOpenOrClose != null)
            WindowManager.OnWindowOpenOrClose(WindowType.None, false);
    }

    public void RenewData()
    {
        int cost = FormulaHelper.GetBuyMoneyCost(LocalCache.Gamer.DailyBuyMoneyTimes);
        CostTxt.text = MathHelper.ToDigital(cost);
        GainTxt.text = MathHelper.ToDigital(FormulaHelper.GetDailyBuyMoneyValue(LocalCache.Gamer.Level, LocalCache.Gamer.DailyBuyMoneyTimes));
        int ImmortalBuff = TechnologyHelper.GetTechBuffValue(LocalCache.Gamer, Destiny.Game.TechnologyBuffType.BuyMoneyTimesIncrease);
        // e.g. base limit 10 and a buff of 2 give 12; with 5 bought today the label shows 7/12.
        int MaxTimes = GlobalVar.BuyMoneyMaxTimes + ImmortalBuff;
        int times = MaxTimes - LocalCache.Gamer.DailyBuyMoneyTimes;
        DailyTimesTxt.text = string.Format("（" + TranslationHelper.Translate("Msg_JRKY") + "：{0}/{1}）", times, MaxTimes);

        bool bRMB = GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, cost);
        // The single-buy button depends only on RMB, not on remaining purchases.
        UIHelper.SetButtonEnable(BtnBuy, bRMB, false);

        // Cost of ten purchases counted from today's purchase count.
        int costTenth = FormulaHelper.GetBuyMoneyCost(LocalCache.Gamer.DailyBuyMoneyTimes, 10);
        bool bRMBTenth = GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, costTenth);
        UIHelper.SetButtonEnable(BtnBuyTenth, bRMBTenth, false);
    }

    private void OnBuyClick(UnityEngine.GameObject go)
    {
        int cost = FormulaHelper.GetBuyMoneyCost(LocalCache.Gamer.DailyBuyMoneyTimes);
        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, cost))
        {
            UIManager.OpenRMBShop();
            return;
        }
        BuyMoney(1);
    }

    private void OnTenBuyClick(UnityEngine.GameObject go)
    {
        int cost = FormulaHelper.GetBuyMoneyCost(LocalCache.Gamer.DailyBuyMoneyTimes, 10);
        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, cost))
        {
            UIManager.OpenRMBShop();
            return;
        }
        // Refreshed with the default of 10 before showing, so the confirm dialog reflects the
        // current count and balance.
        TenBuyContent.RenewData();
        NGUITools.SetActive(TenBuyContent.gameObject, true);
    }

    private void renewLogList(List<BuyMoneyReward> logList)
    {
        // All rows are hidden first, then only the first logList.Count rows are filled and shown,
        // so rows from a longer earlier log stay hidden.
        for (int i = 0; i < listItems.Count; i++)
        {
            NGUITools.SetActive(CollectionHelper.Get(listItems, i).gameObject, false);
        }
        for (int i = 0; i < logList.Count; i++)
        {
            BuyGoldLogItem item = _getLogItem(i);
            item.SetData(CollectionHelper.Get(logList, i));
            NGUITools.SetActive(item.gameObject, true);
        }

        UnityHelper.RepositionUITable(ItemOuter.gameObject);
        // 40 per row plus 20, capped at 270; e.g. 3 rows give 140 and 7 rows give 300, which is
        // capped to 270.
        ColliderWidget.height = UnityEngine.Mathf.Min(270, logList.Count * 40 + 20);
    }

    public void BuyMoney(int times)
    {
        ClientHelper.SendRequest(this, GameRequestType.BuyMoney, times);
    }

    [Observer(GameLogType.GamerBuyMoney)]
    public void OnBuyMoneyReturn(GameEvent evt)
    {
        // The first event argument is cast to List<BuyMoneyReward>; the log is rebuilt from it,
        // not appended to.
        List<BuyMoneyReward> logList = (List<BuyMoneyReward>)CollectionHelper.Get(evt.getArgs(), 0);
        renewLogList(logList);
        RenewData();
    }


    private BuyGoldLogItem _getLogItem(int index)
    {
        return UnityHelper.CreateComponent<BuyGoldLogItem>(listItems, index, "UI/Components/Activity/Components/BuyGoldLogItem", ItemOuter);
    }

}
