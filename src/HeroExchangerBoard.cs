/*
 * Trades a hero's fragments for omens fragments and shows the expected gain. RenewData reads the
 * fragment count from the player's cached items and shows the gain as count times the per-fragment
 * rate. It enables both exchange buttons only when fragments are held. The buttons request an
 * exchange of one fragment or all held fragments. The board binds to the client notifier for its
 * lifetime, and deposit events redraw it with the stored hero.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class HeroExchangerBoard : MonoBehaviour
{
    public UILabel txtTips;
    public UISprite spHeroHead;
    public UILabel txtNumber;
    public ButtonBase btnHero;
    public UISprite spHeroRarity;
    public ItemIcon gainItem;
    public ButtonBase btnExchangeAll;
    public ButtonBase btnExchange;
    public ButtonBase btnQuest;
    Hero mHero;
    void Start()
    {
        UIEventListener.Get(btnExchange.gameObject).onClick = onExchangeClick;
        UIEventListener.Get(btnExchangeAll.gameObject).onClick = onExchangeAllClick;
        UIEventListener.Get(btnQuest.gameObject).onClick = onQuestClick;
        UIEventListener.Get(btnHero.gameObject).onClick = onHeroFromClick;
        // Paired with Unbind in OnDestroy, so notifications stop once the board is gone.
        ClientNotifier.GetInstance().Bind(this);
    }

    void OnDestroy()
    {
        ClientNotifier.GetInstance().Unbind(this);
    }

    public void RenewData(Hero hero)
    {
        mHero = hero;
        // A null hero is stored as well, which makes later clicks and deposit events do nothing.
        if (mHero == null) return;
        HeroUIHelper.SetMobIcon(spHeroHead, hero.Mob == null ? string.Empty : hero.Mob.Icon, string.Empty);
        int fragment_number = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, hero.Data.FragmentItemID);
        txtNumber.text = fragment_number.ToDigital();
        // A one-count Item is built only to read the fragment's rarity for the background sprite.
        Item fragment_item = new Item(hero.Data.FragmentItemID, 1);
        spHeroRarity.spriteName = ItemUIHelper.GetItemRarityBottom(fragment_item.Data.Rarity);
        UIHelper.SetTransFormat(txtTips, "Msg_SPDHTIPS", hero.Data.Name, hero.Data.OmensFragmentNumber);
        // For example, 12 held fragments at 5 each shows a gain of 60.
        int gain_num = hero.Data.OmensFragmentNumber * fragment_number;
        gainItem.SetGameValue(new GameValue(GameValueType.OmnesFragment, gain_num));
        gainItem.NeedNum = true;
        gainItem.ShowTip = true;
        btnExchange.SetButtonEnable(fragment_number > 0);
        btnExchangeAll.SetButtonEnable(fragment_number > 0);
    }

    void onExchangeClick(GameObject go)
    {
        if (mHero == null) return;
        int holdnum = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, mHero.Data.FragmentItemID);
        // The count is checked again at click time, because the buttons reflect only the last
        // RenewData.
        if (holdnum <= 0)
        {
            UIManager.ShowTransMessage(this, "Msg_YXSPBZ");
            return;
        }
        ClientHelper.SendRequest(this, GameRequestType.ExchangeOmensFragment, mHero.Data.FragmentItemID, 1);
    }

    void onExchangeAllClick(GameObject go)
    {
        if (mHero == null) return;
        int holdnum = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, mHero.Data.FragmentItemID);
        if (holdnum <= 0)
        {
            UIManager.ShowTransMessage(this, "Msg_YXSPBZ");
            return;
        }
        // Sends the whole held count in a single request.
        ClientHelper.SendRequest(this, GameRequestType.ExchangeOmensFragment, mHero.Data.FragmentItemID, holdnum);
    }

    void onQuestClick(GameObject go)
    {
        Tip.ShowNormalTip(TranslationHelper.Translate("Msg_SPDHGZ"), TranslationHelper.Translate("Msg_SPDHGZSM"), go, TipPosition.Crosswise);
    }

    void onHeroFromClick(GameObject go)
    {
        if (mHero != null)
        {
            UIManager.OpenMaterialFromList(new Item(mHero.Data.FragmentItemID, 1));
        }
    }

    [Observer(GameLogType.DepositGain)]
    [Observer(GameLogType.DepositPay)]
    public void OnDepositRenew(GameEvent evt)
    {
        // Item counts may have changed, so the board redraws with the stored hero.
        RenewData(mHero);
    }

}
