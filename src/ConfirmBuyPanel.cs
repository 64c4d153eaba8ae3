/*
 * Shows a purchase confirmation popup with an item's name, icon, description, brief text and
 * price, and enables the confirm button only when the player can pay. There are three fill paths:
 * SetData for a ShopSale with its shop type, RenewItem for an item source with an explicit cost
 * and an int callback, and RenewData for a ShopItem_UI with its own callback. Stored data and
 * callbacks persist until a later fill overwrites them. A confirm click fires every non-null
 * callback with its stored data, then closes the panel.
 */
using Destiny.Framework;
using Destiny.Game;
using ICSharpCode.SharpZipLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ConfirmBuyPanel : EffectAnimator
{

    public UILabel txtName; //商品标题
    public ItemIcon ShopItem;
    public UILabel txtDesc;
    public UILabel txtBreaf;
    public GameObject btnConfirm;
    public UISprite spCost;
    public UILabel txtCost;

    /// <summary>
    /// Hidden in Awake; only renewMojing shows it and fills in the rank.
    /// </summary>
    public UILabel txtMoJOrder;             //魔晶最大等级

    /// <summary>
    /// Every label gets the same translated text in Start; renewMojing makes them all visible.
    /// </summary>
    public List<UILabel> listMojingAtt;     //道具属性


    /// <summary>
    /// 确认购买事件
    /// </summary>
    public Action<ShopSale> OnConfirmAction;

	/// <summary>
	/// Called on confirm with cur_saleData and mType, both stored by SetData.
	/// </summary>
	public Action<ShopSale, ShopType> OnBuyConfirmAction;   //确认购买不同的类型商店的物品

    /// <summary>
    /// Stored by RenewItem and called back with ActionArg.
    /// </summary>
    private Action<int> OnConfirmHandle;

    /// <summary>
    /// Stored by RenewData and called back with mSaleItemData.
    /// </summary>
    private Action<ShopItem_UI> OnConfirmHandle2;

    private ShopSale cur_saleData = null;
    private ShopItem_UI mSaleItemData=null;
    private ShopType mType = ShopType.Unknown;

    /// <summary>
    /// Holds spCost's atlas from the first RenewData call, so the atlas can be put back after an
    /// exchange item's atlas was swapped in.
    /// </summary>
    private UIAtlas mCostAtlas;

    /// <summary>
    /// Set by RenewItem and passed unchanged to OnConfirmHandle.
    /// </summary>
    private int ActionArg;    
    #region Unity

    // Use this for initialization
    void Awake()
    {
        UnityHelper.SetGOActive(txtMoJOrder, false);
    }

    void Start()
    {
        UIEventListener.Get(btnConfirm).onClick = OnConfirmClick;

        listMojingAtt.ForEach(t => t.text = TranslationHelper.Translate("Msg_SJSX"));
    }

    #endregion

	/// <summary>
	/// Stores the sale and type before renewData runs, because renewMojing reads cur_saleData
	/// rather than its argument.
	/// </summary>
	public void SetData(ShopSale saleData, ShopType type = ShopType.Unknown) {
		cur_saleData = saleData;
		this.mType = type;
		this.renewData(saleData);
	}

    public void RenewItem(string title,ItemSource item, GameValueType costType, int costValue, Action<int> confirmHandler,int arg1,string btnTxt="") {
        if (btnTxt == string.Empty) { btnTxt = TranslationHelper.Translate("Msg_GM"); }

        // The handler is stored before the null check, so a null item still replaces the callback
        // but leaves the labels as they were.
        OnConfirmHandle = confirmHandler;   

        if (item == null) { return; }

        ActionArg = arg1;

        txtName.text = item.Name;
        txtName.color = UIHelper.GetColorByRarity(item.Rarity);
        txtDesc.text = item.Description;
        txtBreaf.text = item.Brief;

        ShopItem.SetData(new Item(item.ItemID, 1));

        txtCost.text = costValue.ToString();
        // Compares the price with the player's current amount of that value type to style the cost
        // label.
        UnityHelper.CheckValue(txtCost, costValue, GameValueHelper.GetGameValue(LocalCache.Gamer, costType));
        spCost.spriteName = UIHelper.GetCostTypeSpriteName(costType);

        // The button is enabled only when the player has enough of costType for costValue.
        bool flag = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costType, costValue);
        UIHelper.SetButtonEnable(btnConfirm, flag);
    }


    public void RenewData(ShopItem_UI saleData, Action<ShopItem_UI> confirmHandler) {

        if (saleData == null) { return; }

        // Captured only once, before the exchange-item branch can replace spCost.atlas.
        if (mCostAtlas == null) {
            mCostAtlas = this.spCost.atlas;
        }

        OnConfirmHandle2 = confirmHandler;  

        mSaleItemData = saleData;

        txtName.text = mSaleItemData.ShopItem.Name;
        txtName.color = UIHelper.GetColorByRarity(mSaleItemData.ShopItem.Data.Rarity);
        txtDesc.text = mSaleItemData.ShopItem.Data.Description;
        txtBreaf.text = mSaleItemData.ShopItem.Data.Brief;

        ShopItem.SetData(new Item(mSaleItemData.ShopItem.Data.ItemID, 1));

        var costValue = mSaleItemData.ShopItem.CostValue;
        var costType = mSaleItemData.ShopItem.CostType;

        txtCost.text = MathHelper.ToDigital(costValue);
        // Exchange-item prices are checked against how many of the exchange item the player holds,
        // and the cost sprite shows that item's icon instead of a currency sprite.
        if (costType == GameValueType.ExchangeItem)
        {
            var number = ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, this.mSaleItemData.ExchangeItemID);
            UnityHelper.CheckValue(txtCost, costValue, number);

            ItemUIHelper.SetItemAtlas(spCost, this.mSaleItemData.ExchangeItemData);
            ItemUIHelper.SetItemIcon(spCost, this.mSaleItemData.ExchangeItemData.Icon);

            var flag = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, new List<Item> { this.mSaleItemData.CostItem });
            UIHelper.SetButtonEnable(btnConfirm, flag);
        }
        else
        {
            UnityHelper.CheckValue(txtCost,costValue, GameValueHelper.GetGameValue(LocalCache.Gamer, costType));
            // Restores the saved atlas so a currency sprite name is looked up in the right atlas
            // after an exchange-item display.
            if (this.mCostAtlas != null) 
            {
                spCost.atlas = mCostAtlas;
            }
            
            spCost.spriteName = UIHelper.GetCostTypeSpriteName(costType);

            var flag = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costType, costValue);
            UIHelper.SetButtonEnable(btnConfirm, flag);
        }
        
    }

	void renewData(ShopSale saleData) {

		if (saleData == null)
			return;

		txtName.text = saleData.Data.Name;

        ShopItem.SetData(new Item() { ItemID = saleData.ItemID, Number = saleData.Number});
        // The quantity is shown on the icon only when the sale number is above zero.
        ShopItem.NeedNum = saleData.Number > 0;

        
        txtDesc.text = saleData.Data.Description;
        txtBreaf.text = saleData.Data.Brief;

        txtCost.text = MathHelper.ToDigital(saleData.CostValue);
		UnityHelper.CheckValue(txtCost, saleData.CostValue, GameValueHelper.GetGameValue(LocalCache.Gamer, saleData.CostType));
		spCost.spriteName = UIHelper.GetCostTypeSpriteName(saleData.CostType);

        bool flag = GamerValidateHelper.ValidateCost(LocalCache.Gamer, saleData.CostType, saleData.CostValue);
        UIHelper.SetButtonEnable(btnConfirm, flag);

		// For MoJing items the same MoJing lookup is repeated in renewMojing, which rebuilds the
		// description and brief text.
		if (saleData.Data.Type == ItemType.MoJing) {           
            MoJing moJing = new MoJing() { MoJingID = cur_saleData.Data.MoJingID };
            if (moJing.Data != null) {
                txtName.text = saleData.Data.Name;
                renewMojing();     
            }            
        }

	}

    /// <summary>
    /// Shows the MoJing rank, clears the description and writes the suit bonus lines into txtBreaf.
    /// </summary>
    void renewMojing() {
        var mojing = new MoJing() { MoJingID = cur_saleData.Data.MoJingID };
        if (mojing.Data == null)
            return;

        //等级
        UnityHelper.SetGOActive(txtMoJOrder, true);
        txtMoJOrder.text = mojing.Data.Rank + TranslationHelper.Translate("Msg_Jnn");

        txtDesc.text = string.Empty;

        listMojingAtt.ForEach(t => UnityHelper.SetGOActive(t, true));


        // A RootID with no entry returns 0, which means no suit; otherwise a single preview suit
        // at level 4 of max 4 with the item's rarity is built.
        int suitID = LocalCache.HeroMoJingSuitTable.Get(mojing.Data.RootID, 0);
        List<MoJingSuit> moJingSuitList;
        if (suitID != 0)
            moJingSuitList = new List<MoJingSuit>() { new MoJingSuit() { MoJingSuitID = suitID, MaxLevel = 4, Rarity = mojing.Data.Rarity, Level = 4 } };
        else
            moJingSuitList = new List<MoJingSuit>();

        var suitTxt = string.Empty;
        var suitList = HeroUIHelper.GetAllSuitList(moJingSuitList);
        // Each line reads "level + translated word + (rarity word)", followed by either an ability
        // description or attribute text; a newline goes after every line but the last.
        for (var i = 0; i < suitList.Count; i++)
        {
            var suit = suitList.Get(i);

            suitTxt += string.Format("{0}" + TranslationHelper.Translate("Msg_JT") + "（{1}）", suit.Level, UIHelper.GetColorWordByRarity(suit.Rarity));
            if (suit.IsAbiltiy) //技能
            {
                // Takes the last rank ability in list order whose required count is at most the
                // suit level and whose rarity matches.
                var skill = suit.Data.RankAbilityList.LastOrDefault(ra => ra.RequireMoJingNumber <= suit.Level && ra.Rarity == suit.Rarity);
                if (skill != null)
                {
                    suitTxt += ":";
                    suitTxt += UIHelper.GetAbilityDescription(skill.Data.Description, skill.AbilityLevel);
                }
            }
            else
            {
                var values = new List<AttributeValue>() { new AttributeValue() { Type = suit.Type, Value = suit.Value, PercentageValue = suit.PercentageValue } };
                suitTxt += ":";
                foreach (var value in values)
                    suitTxt += TranslationHelper.Translate(UnityHelper.EnumToString(value.Type)) + "+" + value.Value + "\b";
            }

            //换行,不是最后一个的
            if (i < suitList.Count - 1)
                suitTxt += "\n";
        }
        txtBreaf.text = suitTxt;
    }

    void OnConfirmClick(GameObject go)
    {

        // An RMB price the player can't pay opens the RMB shop and returns without firing
        // callbacks or closing; this check only covers data stored through SetData.
        if (cur_saleData != null && cur_saleData.CostType == GameValueType.RMB && !GamerValidateHelper.ValidateCost(LocalCache.Gamer, cur_saleData.CostType, cur_saleData.CostValue))
        {
            UIManager.OpenRMBShop();
            return;
        }

        // Every non-null callback fires in this order, so callbacks left from different fill paths
        // all run.
        if (OnConfirmAction != null)
            OnConfirmAction(cur_saleData);

        if (OnConfirmHandle != null) {       
            OnConfirmHandle(ActionArg);
        }

		if (OnBuyConfirmAction != null) {
			OnBuyConfirmAction(cur_saleData, mType);
		}

        if (OnConfirmHandle2 != null)
        {
            OnConfirmHandle2(mSaleItemData);
        }

        Close();
    }
}
