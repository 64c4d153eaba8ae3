/*
 * An energy-purchase dialog. InitData shows the fixed gain and renewData shows today's remaining
 * purchases and the cost of the next one. The buy button is enabled only while purchases remain
 * and the gamer has enough RMB. A buy click sends a BuyEnergy request; the GamerBuyEnergy observer
 * refreshes the labels when that event arrives. Start binds the component to ClientNotifier and
 * OnDestroy unbinds it.
 */
using Destiny.Framework;
using Destiny.Game;

public class BuyEnergyContent : EffectAnimator
{
    public UILabel TxtTimes;
    public UILabel TxtCost;
    public UILabel TxtGain;
    public UnityEngine.GameObject BtnBuy;
    public UnityEngine.GameObject BtnCancel;

    private void Start()
    {
        // Binding makes the Observer-tagged method below receive GamerBuyEnergy events until
        // OnDestroy unbinds it.
        ClientNotifier.GetInstance().Bind(this);
        UIEventListener.Get(BtnBuy).onClick = OnBuyClick;
        UIEventListener.Get(BtnCancel).onClick = OnCancelClick;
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

    /// <summary>
    /// Needs to be called to fill the labels, since Start sets up only the listeners.
    /// </summary>
    public void InitData()
    {
        TxtGain.text = GlobalVar.BuyEnergyGainValue.ToString();
        renewData();
    }

    private void renewData()
    {
        // Cost depends on how many purchases the gamer has already made today.
        int cost = Calculation.Instance().GetDailyBuyEnergyCost(LocalCache.Gamer.DailyBuyEnergyTimes);
        TxtCost.text = cost.ToString();
        int todayTimes = Calculation.Instance().GetDailyBuyEnergyTimes(LocalCache.Gamer.VIPData.Level);
        int times = todayTimes - LocalCache.Gamer.DailyBuyEnergyTimes;
        // Clamped at zero; e.g. a VIP limit of 5 with 7 bought shows 0/5 instead of -2/5.
        times = UnityEngine.Mathf.Max(0, times);
        TxtTimes.text = string.Format(TranslationHelper.Translate("Msg_TodayBuyTimes"), times, todayTimes);

        UIHelper.SetButtonEnable(BtnBuy, times > 0 && GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, cost), false);
    }

    private void OnBuyClick(UnityEngine.GameObject go)
    {
        // At 2000 energy or more, buying is refused with a message, whatever the RMB balance.
        if (LocalCache.Gamer.Energy >= 2000)
        {
            UIManager.ShowTransMessage(this, "Msg_EnergyMoreThen2000", false);
            return;
        }

        int cost = Calculation.Instance().GetDailyBuyEnergyCost(LocalCache.Gamer.DailyBuyEnergyTimes);
        // When RMB is short, the click opens the RMB shop instead of sending a request.
        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, GameValueType.RMB, cost))
        {
            UIManager.OpenRMBShop();
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.BuyEnergy);
    }

    private void OnCancelClick(UnityEngine.GameObject go)
    {
        Close(null);
    }

    [Observer(GameLogType.GamerBuyEnergy)]
    public void OnBuyMoneyReturn(GameEvent evt)
    {
        renewData();
    }
}
