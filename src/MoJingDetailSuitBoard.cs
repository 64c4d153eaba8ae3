/*
 * Shows the detail panel for one MoJing item that a hero can equip. RenewData stores the hero, the
 * item and the config type, then renewBtnStatus picks which action buttons and labels are visible
 * and renewDetail fills in the suit name and the suit attribute rows. The button handlers send
 * game requests built from those stored values, so RenewData has to run before any click. Selling
 * goes through a confirm panel that is created lazily, and its callback onSellConfirm sends the
 * sell request. The equip, unequip and sell paths all end by invoking OnCloseAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Core;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;


public class MoJingDetailSuitBoard : MonoBehaviour
{
    public UILabel txtSuitName = null;
    public Transform pvpTrans = null;
    public List<MoJingSuitAttLabel> listSuitItem = null;
    public CostValueButton btnStrength = null;
    public ButtonBase btnExchange = null;
    public ButtonBase btnSell = null;
    public ButtonBase btnUnEquip = null;
    public ButtonBase btnEquip = null;
    public UILabel txtLocked = null;
    public UILabel txtSellGain = null;
    public UILabel txtBreakSuit = null;
    public UILabel txtRequireLevel = null;
    public Action OnCloseAction = null;

    private Hero myHero = null;
    private MoJing myMoJing = null;
    private MoJingConfigType _curConfigType = MoJingConfigType.Normal;
    private MoJingDestroyConfirmPanel _destroyConfirmPanel = null;

    private void Start()
    {
        UIEventListener.Get(btnStrength.gameObject).onClick = onStrengthClick;
        UIEventListener.Get(btnExchange.gameObject).onClick = onExchangeClick;
        UIEventListener.Get(btnSell.gameObject).onClick = onSaleClick;
        UIEventListener.Get(btnUnEquip.gameObject).onClick = onUnEquipClick;
        UIEventListener.Get(btnEquip.gameObject).onClick = onEquipClick;
    }

    private void OnEnable()
    {
        // Reading the property here creates the confirm panel the first time the board is enabled,
        // then keeps it hidden until the sell button is clicked.
        this.DestroyConfirmPanel.SetActive(false);
    }


    public void RenewData(Hero hero, MoJing moJing,MoJingConfigType type)
    {
        this.myHero = hero;
        this.myMoJing = moJing;
        this._curConfigType = type;

        renewBtnStatus(hero, this.myMoJing, type);
        renewDetail(this.myMoJing, hero);
    }

    public MoJingDestroyConfirmPanel DestroyConfirmPanel
    {
        get
        {
            if (this._destroyConfirmPanel == null)
            {
                // The panel is created once as a child of this board, but its confirm callback is
                // reassigned on every access.
                this._destroyConfirmPanel = this.CreateContent<MoJingDestroyConfirmPanel>("UI/Components/Hero/MoJing/MoJingDestroyConfirmPanel", this.transform);
            }
            this._destroyConfirmPanel.OnConfirmAction = onSellConfirm;
            return this._destroyConfirmPanel;
        }
    }

    #region 子方法

    private void renewBtnStatus(Hero hero, MoJing moJing,MoJingConfigType type)
    {
        // heroPuting is whatever the hero has in this item's slot type for the current config.
        // Comparing UniqueIDs gives three cases: an empty slot shows equip and sell, a slot
        // holding another item shows exchange and sell, and a slot holding this item shows unequip
        // and the locked label.
        MoJing heroPuting = (null != hero && null != moJing) ? hero.GetMoJing(_curConfigType, moJing.Data.Type) : null;

        btnEquip.SetActive(null == heroPuting);
        btnExchange.SetActive(null != heroPuting && heroPuting.UniqueID != moJing.UniqueID);
        bool showSellBtn = null == heroPuting || (heroPuting.UniqueID != moJing.UniqueID);
        btnSell.SetActive(showSellBtn);
        if (true == showSellBtn)
        {
            txtSellGain.text = MathHelper.ToDigital(FormulaHelper.GetMoJingSellPrice(moJing));
        }
        
        btnUnEquip.SetActive(null != heroPuting && heroPuting.UniqueID == moJing.UniqueID);

        txtLocked.SetActive(null != heroPuting && heroPuting.UniqueID == moJing.UniqueID);

        // Strengthen is shown only while the upgrade ratio is below 1.0, so 0.5 shows it and 1.0
        // hides it.
        btnStrength.SetActive(moJing.UpgradeRatio < 1.0d);
        GameValue gameValue = FormulaHelper.GetMoJingUpgradeCost(myMoJing);
        this.btnStrength.RenewBtn(gameValue);

        // The sell position is reset on every refresh because the material branch below moves the
        // button to the centre.
        btnSell.transform.localPosition = new Vector3(-220, -231, 0);

        txtRequireLevel.text = string.Empty;

        // Level and PvP limits apply only when this item is not the equipped one. Level is checked
        // first, so with RequireLevel 30 and hero level 25 the level message appears, and the PvP
        // message never replaces it.
        if (null == heroPuting || heroPuting.UniqueID != moJing.UniqueID)
        {
            if (moJing.Data.RequireLevel > hero.Level)
            {
                btnEquip.SetActive(false);
                btnExchange.SetActive(false);
                this.txtRequireLevel.SetTransFormat("Msg_MJZBDJ", moJing.Data.RequireLevel);
            }
            else if (moJing.Data.IsPvP && type != MoJingConfigType.PvP)
            {
                btnEquip.SetActive(false);
                btnExchange.SetActive(false);
                this.txtRequireLevel.SetTransText("Msg_PVPFLAG");
            }
        }

        // Material items can only be sold, so every other action is hidden and the sell button is
        // centred at x 0.
        if (moJing.IsMaterial)
        {
            btnEquip.SetActive(false);
            btnExchange.SetActive(false);
            btnUnEquip.SetActive(false);
            btnStrength.SetActive(false);
            btnSell.transform.localPosition = new Vector3(0, -231, 0);

            txtBreakSuit.SetActive(true);
        }
        else
        {
            txtBreakSuit.SetActive(false);
        }
    }

    private void renewDetail(MoJing moJing, Hero hero)
    {
        if (null == moJing)
            return;

        var count = listSuitItem.Count;

        // A suit ID of 0 skips the block below, which leaves the suit name and rows unchanged.
        int suitID = LocalCache.HeroMoJingSuitTable.Get(moJing.Data.RootID);
        MoJingConfigType type = HeroHelper.GetConfigType(moJing, hero);
        var allSuitList = type == MoJingConfigType.PvP ? hero.MoJingSuitList_PvP : hero.MoJingSuitList_PvE;
        // Takes the highest-level entry with this suit ID. If there is none the result is null,
        // and the built suit uses level 0.
        MoJingSuit heroInSuit = allSuitList.OrderByDescending(t => t.Level).Where(t => t.MoJingSuitID == suitID).FirstOrDefault();


        if (suitID != 0)
        {
            List<MoJingSuit> list = new List<MoJingSuit>();
            // Builds a single suit with MaxLevel 4 at the hero's current level for that suit.
            // GetAllSuitList then turns it into the data for the attribute labels.
            list.Add(new MoJingSuit() { MoJingSuitID = suitID, MaxLevel = 4, Rarity = moJing.Data.Rarity, Level = (heroInSuit == null ? 0 : heroInSuit.Level) });

            txtSuitName.text = list.Get(0).Data.Name;
            // A zero scale hides the PvP marker for non-PvP items.
            pvpTrans.localScale = moJing.Data.IsPvP ? Vector3.one : Vector3.zero;

            var allList = HeroUIHelper.GetAllSuitList(list);
            for (int i = 0; i < count; i++)
            {
                var item = listSuitItem.Get(i);
                var uiSuit = allList.Get(i);

                item.SetData(uiSuit);
                // For material items each row is filled and then hidden.
                if (moJing.IsMaterial)
                {
                    item.SetActive(false);
                }
            }
        }
    }

    #endregion


    #region 事件



    private void onStrengthClick(GameObject go)
    {
        if (null != myHero && null != myMoJing)
        {
            MoJing mojing = myHero.GetMoJing(this._curConfigType, this.myMoJing.Data.Type);
            if (null != mojing && mojing.UniqueID == myMoJing.UniqueID)
            {
                // If the hero currently has this item equipped, the request carries the hero's ID.
                // Otherwise hero ID 0 is sent, and the item is upgraded as an unequipped one.
                ClientHelper.SendRequest(this, GameRequestType.HeroUpgradeMoJing, myHero.HeroID, myMoJing.UniqueID.ToString(), ((int)this._curConfigType).ToInt());
            }
            else
            {
                ClientHelper.SendRequest(this, GameRequestType.HeroUpgradeMoJing, 0, myMoJing.UniqueID.ToString(), ((int)this._curConfigType).ToInt());
            }
            
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.UpgradeMoJing);
        }
    }

    private void onExchangeClick(GameObject go)
    {
        if (null != myHero && null != myMoJing)
        {
            // Exchange sends the same HeroEquipMoJing request type as equip.
            ClientHelper.SendRequest(this, GameRequestType.HeroEquipMoJing, myHero.HeroID, myMoJing.UniqueID, ((int)_curConfigType).ToInt());
        }
    }

    private void onUnEquipClick(GameObject go)
    {
        if (null != myHero && null != myMoJing)
        {
            ClientHelper.SendRequest(this, GameRequestType.HeroUnEquipMoJing, myHero.HeroID, myMoJing.UniqueID.ToString(), ((int)_curConfigType).ToInt());

        }
        // The panel closes even when no request was sent.
        Close();
    }

    private void onSaleClick(GameObject go)
    {
        // Clicking sell only opens the confirmation. The request is sent from onSellConfirm.
        this.DestroyConfirmPanel.SetActive(true);
        this.DestroyConfirmPanel.RenewData(myMoJing, "Msg_CSMJ", "Msg_CSMJTIPS", "Msg_CSnn");

    }

    private void onEquipClick(GameObject go)
    {
        if (null != myHero && null != myMoJing)
        {
            ClientHelper.SendRequest(this, GameRequestType.HeroEquipMoJing, myHero.HeroID, myMoJing.UniqueID.ToString(), ((int)_curConfigType).ToInt());
        }
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SellOrEquipMoJing);

        Close();
    }

    private void Close()
    {
        this.OnCloseAction();
    }

    private void onSellConfirm(MoJing mojing)
    {
        if (mojing != null)
        {

            // The sell request takes an array of IDs, and here it holds just this one item.
            string[] mojingIdArray = new List<string>() { mojing.UniqueID.ToString() }.ToArray();
            ClientHelper.SendRequest(this, GameRequestType.HeroSellMoJing, mojingIdArray);
            SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.SellOrEquipMoJing);

        }
        // Close runs whether or not an item was passed in.
        Close();
    }
    #endregion
}
