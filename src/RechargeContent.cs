/*
 * Runs the recharge shop page. Init fills the cached RechargeItems from VIPBuySource entries
 * sorted by cash, once per instance, and sets the two card items to VIP values 99 and 100. Buying
 * sends a BuyRMB request, and the purchase-history event refreshes the active items. The window
 * root background is hidden while the page is open and restored on disable unless VoidWindow is
 * open, while the card items hide this page and open the activity hall instead.
 */
using UnityEngine;
using Destiny;
using Destiny.Framework;
using Destiny.Core;
using System.Collections.Generic;
using Destiny.Game;
using System.Linq;
public class RechargeContent : EffectAnimator
{
    public Transform ItemOuter;
    public List<RechargeItem> listCacheItem = new List<RechargeItem>();
	public RechargeItem vipItem;
	public RechargeItem svipItem;

    /// <summary>
    /// Set in Start, so OnEnable hides the background only after the first start.
    /// </summary>
    private bool isOpened;
    /// <summary>
    /// Guards Init, so items are bound and filled only once.
    /// </summary>
    private bool hasInitialize;
    void Start()
    {
		ClientNotifier.GetInstance().Bind(this);

        if (WindowManager.WinRoot != null)
            WindowManager.WinRoot.HideBG(true);

		vipItem.OnBuyEvent = onRenewCardClick;
		svipItem.OnBuyEvent = onRenewCardClick;

        isOpened = true;

        SDK.Instance.EnterShop();
    }

	void OnDestroy()
	{
		ClientNotifier.GetInstance().Unbind(this);
	}

    protected override void OnEnable()
    {
		base.OnEnable();
        if (isOpened && WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(true);
        }
    }

    protected override void OnDisable()
    {
		base.OnDisable();
        // The background stays hidden while VoidWindow is still open.
        if (!WindowManager.IsWindowOpened(WindowType.VoidWindow) && WindowManager.WinRoot != null)
        {
            WindowManager.WinRoot.HideBG(false);
        }
    }

    public void Init()
    {
        if (!hasInitialize)
        {
            List<VIPBuySource> listBuySource = SourceCache<VIPBuySource>.GetSourceList().ToList().OrderBy(t => t.Cash).ToList();
            for (int index = 0; index < listCacheItem.Count; index++)
            {
                RechargeItem item = CollectionHelper.Get<RechargeItem>(listCacheItem, index);
                item.OnBuyEvent = OnBuyHandler;
                // Item i gets the i-th cheapest buy source.
                item.SetData(CollectionHelper.Get<VIPBuySource>(listBuySource, index));
            }

			vipItem.SetVIP(99);
			svipItem.SetVIP(100);
			
            hasInitialize = true;
        }
    }   

    #region 按钮

    void OnVIPDetail(GameObject go)
    {
        WindowManager.OpenWindow(WindowType.VIP, false);
    }

    void OnVIPQA(GameObject go)
    {
        Dictionary<int, int> expTable = Destiny.Game.Calculation.Instance().GetExpTable(Destiny.Game.ExpType.VIP);
        if (expTable == null) return;

        string tip = string.Empty;
        // One tip line per VIP level from 1 to MaxVIPLevel, reading that level's value from the
        // VIP exp table with 0 passed as the fallback.
        for (int i = 1; i <= GlobalVar.MaxVIPLevel; i++)
        {
            tip += string.Format("◆"+TranslationHelper.Translate ("Msg_HJ")+"V{0}，"+TranslationHelper.Translate ("Msg_CZn")+"{1}"+TranslationHelper.Translate ("Msg_ZSJKDD")+"。\\n", i, expTable.Get<int, int>(i, 0));           
        }

        Tip.ShowNormalTip(""+TranslationHelper.Translate ("Msg_HJFLDJ")+"", tip, go, TipPosition.LeftAbreast);
    }

    #endregion

    #region 充值

    void OnBuyHandler(int buyID)
    {
        ClientHelper.SendRequest(this, GameRequestType.BuyRMB, buyID);
    }

    [Observer(GameLogType.GamerVIPBuyRMBHistoryQuery)]
    public void OnBuyRMBResponse(GameEvent evt)
    {
        for (int i = 0; i < listCacheItem.Count; i++)
        {
            // Only active items re-read their data.
            if (CollectionHelper.Get<RechargeItem>(listCacheItem, i).isActiveAndEnabled)
            {
                CollectionHelper.Get<RechargeItem>(listCacheItem, i).RenewData();
            }
        }
    }

	private void onRenewCardClick(int buyID)
	{
		// Hides this page before the activity hall opens.
		UnityHelper.SetGOActive (this, false);
		WindowManager.OpenWindow (WindowType.ActivityHall, false, 3); //3 limit Activity renew Card
	}




    #endregion
}
