/*
 * Shows one guild donation option picked by DonateType: its title, cost, coin gain, and a donate
 * button enabled only when the gamer can pay and the donation cooldown has passed. Start wires the
 * click handler and fixed labels, marks the item ready and does the first fill. OnEnable refills
 * only after that, so later re-enables show current costs and status. A click either opens the RMB
 * shop when RMB is short or sends a GuildDonate request with the donate type.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class GuildDonateItem : MonoBehaviour
{
    public int DonateType;

    public UILabel txtTitle;

    public UILabel txtGainCoin;

    public UISprite spCost;

    public UILabel txtCost;

    public UILabel txtGainPrefix;

    public ButtonBase btnDonate;

    private bool isReady = false;

    private void Start()
    {
        UIEventListener.Get(btnDonate.gameObject).onClick = OnDonateClick;
        btnDonate.Text = TranslationHelper.Translate("Msg_GHGX");
        txtGainPrefix.text = TranslationHelper.Translate("Msg_HD");
        isReady = true;
        initData();
    }

    void OnEnable()
    {
        // The first enable comes before Start, which does the first fill itself; only later
        // re-enables refill here.
        if (isReady)
        {
            initData();
        }
    }

    void initData()
    {
        txtTitle.text = TranslationHelper.Translate("Msg_GHGXTYPE_" + DonateType);
        GameValue costValue = GuildUIHelper.GetDonateCost(DonateType);
        spCost.spriteName = UIHelper.GetCostTypeSpriteName(costValue.Type);
        txtCost.text = costValue.Value.ToDigital();
        txtGainCoin.text = GuildUIHelper.GetDonateGain(DonateType).ToDigital();

        RenewStatus();
    }

    public void RenewStatus()
    {
        //货币类型的也要判断，因为有钻石类型
        GameValue costValue = GuildUIHelper.GetDonateCost(DonateType);
        bool valueEnough = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costValue);
        
        // The cooldown counts as active while the stored DonateDate is at or after the current
        // server time.
        bool inDonateCD = LocalCache.Gamer.GuildData.DonateDate >= TimeHelper.GetServerTime();
        btnDonate.SetButtonEnable(valueEnough && !inDonateCD, false, false);
    }

    private void OnDonateClick(GameObject go)
    {
        GameValue costValue = GuildUIHelper.GetDonateCost(DonateType);
        // Only an RMB cost that the gamer cannot cover redirects to the shop; every other cost
        // type goes straight to the request.
        if (costValue.Type == GameValueType.RMB
            && !GamerValidateHelper.ValidateCost(LocalCache.Gamer, costValue.Type, costValue.Value))
        {
            UIManager.OpenRMBShop();
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.GuildDonate, DonateType);
    }
}
