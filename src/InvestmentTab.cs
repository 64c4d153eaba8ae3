/*
 * Shows the level investment offer: either a buy button or a bought marker, depending on
 * VIPData.HasBoughtInvestLevel, plus a grid of reward items from LevelInvestmentSource 1. The grid
 * is built on the first RenewData only and built again when a reward is claimed. After a purchase,
 * only the item statuses are refreshed. Items are fetched by index into listCacheItem through
 * _getItem.
 */
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class InvestmentTab : MonoBehaviour
{
    public UILabel txtCharge;
    public UIGrid gridOuter;
    public ButtonBase btnInvest;
    public UILabel txtCost;
    public ButtonBase btnBouht;

    private List<InvestmentItem> listCacheItem = new List<InvestmentItem>();

    /// <summary>
    /// Makes RenewData build the reward grid only on its first call.
    /// </summary>
    private bool isFirst = true;

    private void Start()
    {
        txtCharge.text = string.Format(TranslationHelper.Translate("Msg_CZTZJE"), GlobalVar.LevelInvestmentCost);
        txtCost.text = GlobalVar.LevelInvestmentCost + string.Empty;
        UIEventListener.Get(btnInvest.gameObject).onClick = OnBuyClick;
        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy() {
        ClientNotifier.GetInstance().Unbind(this);
    }

    //得到奖励UI界面
    public void RenewData()
    {
        UnityHelper.SetGOActive(btnBouht, LocalCache.Gamer.VIPData.HasBoughtInvestLevel);
        UnityHelper.SetGOActive(btnInvest, !LocalCache.Gamer.VIPData.HasBoughtInvestLevel);
        if (isFirst)
        {
            isFirst = false;
            initReward();
        }
    }

    private void initReward()
    {
        LevelInvestmentSource source = SourceCache<LevelInvestmentSource>.GetSource(1);
        if (source == null)
        {
            return;
        }
        // OrderBy on HasRewarded puts false before true, so unclaimed rewards come first. The sort
        // is stable, so source order holds within each group.
        List<ValueReward_UI> list = source.RewardList.Select(t => new ValueReward_UI(t)).OrderBy(t => t.HasRewarded).ToList();
        int len = list.Count;
        for (int i = 0; i < len; i++)
        {
            InvestmentItem item = _getItem(i);
            item.SetData(list.Get(i));
        }
    }

    private void renewRewardStatus()
    {
        int len = listCacheItem.Count;
        for (int i = 0; i < len; i++)
        {
            InvestmentItem item = listCacheItem.Get(i);
            item.RenewStatus();
        }
    }

    private void OnBuyClick(GameObject go)
    {
        ClientHelper.SendRequest(this, GameRequestType.BuyLevelInvestment);
    }

    [Observer(GameLogType.LevelInvestmentBought)]
    public void OnLevelInvestmentBought(GameEvent evt)
    {
        // RenewData swaps the buttons, then renewRewardStatus updates the existing items without
        // sorting them again.
        RenewData();
        renewRewardStatus();
    }

    [Observer(GameLogType.LevelInvestmentGetReward)]
    public void OnLevelInvestmentGetReward(GameEvent evt)
    {
        // Built again rather than just refreshed, so the claimed reward moves behind the unclaimed
        // ones.
        initReward();
    }
    private InvestmentItem _getItem(int index)
    {
        InvestmentItem item = UnityHelper.CreateComponent<InvestmentItem>(listCacheItem,
            index, "UI/Components/Activity/Components/InvestmentItem", gridOuter.transform);
        return item;
    }
}
