/*
 * Drives a purchase dialog for one shop entry. SetData takes a ShopSale and passes it to
 * renewData, which fills the title, icon and texts, adds MoJing suit text when needed, caps the
 * quantity and resets it to 1, then calls renewCost. RenewData takes a ShopItem_UI and fills the
 * labels and cost itself. It also stores a confirm handler, which SetData clears again. The
 * reduce, add, max and typed-input paths change useNumber and then call renewCost. Confirm opens
 * the RMB shop when RMB is short; otherwise it runs every callback that is set and closes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

public class ShopItemBuyContent : EffectAnimator
{
    public UILabel txtTitle;

    public ItemIcon iconItem;

    public UILabel txtDesc;

    public UILabel txtBrief;

    public UILabel txtActuralCost;

    public UILabel txtRequireCost;

    public UISprite spCost;

    public UIInput inputNumber;

    public ButtonBase btnReduce;

    public ButtonBase btnIncrease;

    public ButtonBase btnMax;

    public ButtonBase btnCancel;

    public ButtonBase btnConfirm;

    public UILabel txtMoJOrder;

    public List<UILabel> listMojingAtt;

    private int useNumber = 1;

    private int maxNumber = 1;


    private void Start()
    {
        // Assigning onClick replaces any delegate already on these buttons rather than adding to
        // it.
        UIEventListener.Get(btnConfirm.gameObject).onClick = this.OnConfirmClick;
        UIEventListener.Get(btnCancel.gameObject).onClick = this.OnCancelClick;
        UIEventListener.Get(btnReduce.gameObject).onClick = this.OnReduceClick;
        UIEventListener.Get(btnIncrease.gameObject).onClick = this.OnAddClick;
        UIEventListener.Get(btnMax.gameObject).onClick = this.OnMaxClick;

        // Each attribute label gets its text once here; after that, renewData and renewMojing only
        // show or hide it.
        listMojingAtt.ForEach(t =>
        {
            t.text = TranslationHelper.Translate("Msg_SJSX");
        });
    }

    /// <summary>
    /// Set only by SetData; renewMojing, renewCost and OnConfirmClick read it.
    /// </summary>
    private ShopSale cur_saleData;
    private ShopItem_UI mSaleItemData;
    public void SetData(ShopSale saleData, ShopType type = ShopType.Unknown)
    {
        cur_saleData = saleData;
        // Clearing the handler and item means a confirm after SetData does not run the handler
        // from an earlier RenewData call.
        OnConfirmHandle2 = null;
        mSaleItemData = null;

        mType = type;

        renewData(saleData);
    }

    public void RenewData(ShopItem_UI saleData, System.Action<ShopItem_UI> confirmHandler)
    {
        if (saleData == null)
        {
            return;
        }

        // The atlas is cached on the first call because the ExchangeItem branch replaces spCost's
        // atlas with the item's atlas; the other branch puts the cached one back.
        if (mCostAtlas == null)
        {
            mCostAtlas = spCost.atlas;
        }

        OnConfirmHandle2 = confirmHandler;
        mSaleItemData = saleData;

        txtTitle.text = mSaleItemData.ShopItem.Name;
        txtTitle.color = UIHelper.GetColorByRarity(mSaleItemData.ShopItem.Data.Rarity);
        txtDesc.text = mSaleItemData.ShopItem.Data.Description;
        txtBrief.text = mSaleItemData.ShopItem.Data.Brief;

        iconItem.SetData(new Item(mSaleItemData.ShopItem.Data.ItemID, 1));

        int requireValue = mSaleItemData.ShopItem.CostValue;
        var costType = mSaleItemData.ShopItem.CostType;
        txtRequireCost.text = MathHelper.ToDigital(requireValue);

        // For exchange items the cost is paid in another item, so both the requirement and the
        // held amount come from the gamer's count of ExchangeItemID.
        if (costType == GameValueType.ExchangeItem)
        {
            UnityHelper.CheckValue(txtRequireCost, requireValue, ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, mSaleItemData.ExchangeItemID), true, true);
            txtActuralCost.text = MathHelper.ToDigital(ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList,saleData.ExchangeItemID));

            ItemUIHelper.SetItemAtlas(spCost, mSaleItemData.ExchangeItemData);
            ItemUIHelper.SetItemIcon(spCost, mSaleItemData.ExchangeItemData.Icon);

            // Confirm is enabled only when the gamer's item list validates against CostItem.
            bool valid1 = ItemHelper.ValidateItemList(LocalCache.Gamer.ItemList, new List<Item> { mSaleItemData.CostItem });
            btnConfirm.SetButtonEnable(valid1, false);
        }
        else
        {
            UnityHelper.CheckValue(txtRequireCost, requireValue, GameValueHelper.GetGameValue(LocalCache.Gamer, costType), true, true);
            txtActuralCost.text = MathHelper.ToDigital(GameValueHelper.GetGameValue(LocalCache.Gamer, costType));

            if (mCostAtlas != null)
            {
                spCost.atlas = mCostAtlas;
            }

            spCost.spriteName = UIHelper.GetCostTypeSpriteName(costType);
            bool valid = GamerValidateHelper.ValidateCost(LocalCache.Gamer, costType, requireValue);
            btnConfirm.SetButtonEnable(valid, false);
        }
    }

    private void renewData(ShopSale saleData)
    {
        if (saleData == null)
        {
            return;
        }

        txtTitle.text = saleData.Data.Name;
        txtTitle.color = UIHelper.GetColorByRarity(saleData.Data.Rarity);
        iconItem.SetData(new Item { ItemID = saleData.ItemID, Number = saleData.Number });
        // The icon shows a count only when the sale's Number is positive.
        iconItem.NeedNum = saleData.Number > 0;
        txtDesc.text = saleData.Data.Description;
        txtBrief.text = saleData.Data.Brief;

        // The MoJing widgets are hidden first, so a dialog reused after a MoJing sale does not
        // keep them on a normal item.
        UnityHelper.SetGOActive(txtMoJOrder, false);
        listMojingAtt.ForEach(t =>
        {
            UnityHelper.SetGOActive(t, false);
        });

        if (saleData.Data.Type == ItemType.MoJing)
        {
            var mojing = new MoJing { MoJingID = cur_saleData.Data.MoJingID };
            if (mojing.Data!=null)
            {
                // The title gets the MoJing rank plus the translated suffix in brackets.
                txtTitle.text = string.Format(saleData.Data.Name + "（{0}）",mojing.Data.Rank + TranslationHelper.Translate("Msg_Jnn"));
                renewMojing();
            }
        }

        // The cap is the smaller of Stack and the shop limit, for example Stack 99 and limit 5
        // give 5. When both are below 1, the add and input handlers still clamp the quantity up to
        // 1.
        maxNumber = Mathf.Min(saleData.Stack, ShopHelper.GetBuyMaxNumber(saleData));
        useNumber = 1;
        inputNumber.value = useNumber.ToString();

        renewCost();
    }

    private void renewMojing()
    {
        var mojing = new MoJing { MoJingID = cur_saleData.Data.MoJingID };
        // An ID with no data leaves the description and brief as renewData set them.
        if (mojing.Data == null)
        {
            return;
        }

        UnityHelper.SetGOActive(txtMoJOrder, true);
        txtMoJOrder.text = mojing.Data.Rank + TranslationHelper.Translate("Msg_Jnn");
        txtDesc.text = string.Empty;
        listMojingAtt.ForEach(t => 
        {
            UnityHelper.SetGOActive(t, true);
        });

        // A lookup result of 0 means there is no suit. Otherwise one suit is built at level 4 with
        // the MoJing's rarity, so the text shows its full-set bonus.
        var suitID = CollectionHelper.Get(LocalCache.HeroMoJingSuitTable, mojing.Data.RootID, 0);
        var suits = suitID != 0 ? 
            new List<MoJingSuit>() { new MoJingSuit() { MoJingSuitID = suitID, MaxLevel = 4, Rarity = mojing.Data.Rarity, Level = 4 } }
            : new List<MoJingSuit>();
        
        string str = string.Empty;
        var suitUIList = HeroUIHelper.GetAllSuitList(suits);
        int count = suitUIList.Count;
        // Each suit adds one line of the form "level, translated word, (rarity)", followed by
        // either an ability description or an attribute bonus. The lines are joined with "\n" and
        // have no trailing newline.
        for (int i = 0; i < count; i++)
        {
            MoJingSuit_UI suit = CollectionHelper.Get(suitUIList, i);
            str += string.Format("{0}" + TranslationHelper.Translate("Msg_JT") + "（{1}）", new object[]
            {
                suit.Level,
                UIHelper.GetColorWordByRarity(suit.Rarity)
            });
            if (suit.IsAbiltiy)
            {
                // This picks the last ability in list order with matching rarity whose requirement
                // fits the level. For example, entries needing 2 and 4 at level 4 give the entry
                // needing 4.
                MoJingSuitAbility mojingSuitAbility = suit.Data.RankAbilityList.LastOrDefault((ra) => ra.RequireMoJingNumber <= suit.Level && ra.Rarity == suit.Rarity);
                if (mojingSuitAbility != null)
                {
                    str += ":";
                    str += UIHelper.GetAbilityDescription(mojingSuitAbility.Data.Description, mojingSuitAbility.AbilityLevel, false);
                }
            }
            else
            {
                // The list holds exactly one entry, so the loop appends a single "name+value" text
                // with its percentage symbol.
                List<AttributeValue> attributes = new List<AttributeValue>
                {
                    new AttributeValue
                    {
                        Type = suit.Type,
                        Value = suit.Value,
                        PercentageValue = suit.PercentageValue
                    }
                };
                str += ":";
                foreach (AttributeValue current in attributes)
                {
                    str += TranslationHelper.Translate(suit.Type.EnumToString()) + "+" + current.Value + UIHelper.GetPercentageStrSymbol(current.PercentageValue);
                }
            }
            if (i < count - 1)
            {
                str += "\n";
            }
        }

        // The suit text replaces the brief; renewMojing has already emptied the description.
        txtBrief.text = str;
    }

    private void renewCost()
    {
        if (cur_saleData == null)
        {
            return;
        }

        var curSale = cur_saleData;
        // The total scales with quantity, for example a CostValue of 50 and a useNumber of 3 give
        // 150.
        int requireValue = curSale.CostValue * useNumber;
        var costType = curSale.CostType;

        // For ExchangeItem the cost widgets keep whatever they showed before.
        if (costType == GameValueType.ExchangeItem)
        {

        }
        else
        {
            txtRequireCost.text = MathHelper.ToDigital(requireValue);
            UnityHelper.CheckValue(txtRequireCost, requireValue, GameValueHelper.GetGameValue(LocalCache.Gamer, curSale.CostType), true, true);
            // The held amount is shown after a slash next to the required total, for example "150"
            // and "/2000".
            txtActuralCost.text = "/" + MathHelper.ToDigital(GameValueHelper.GetGameValue(LocalCache.Gamer, curSale.CostType));
            spCost.spriteName = UIHelper.GetCostTypeSpriteName(curSale.CostType);

            bool valid = GamerValidateHelper.ValidateCost(LocalCache.Gamer, curSale.CostType, curSale.CostValue);
            btnConfirm.SetButtonEnable(valid, false);
        }
    }

    private ShopType mType;

    private void OnCancelClick(GameObject go)
    {
        NGUITools.SetActive(this.gameObject, false);
    }

    private void OnReduceClick(GameObject go)
    {
        // Lower bound is 1. The quantity is not re-checked against the cost here.
        useNumber--;
        useNumber = Mathf.Max(1, useNumber);
        inputNumber.value = useNumber.ToString();
        renewCost();
    }

    private void OnAddClick(GameObject go)
    {
        useNumber++;
        // The value is clamped to the range 1 to maxNumber, and 1 wins when maxNumber is below 1.
        useNumber = Mathf.Max(1, Mathf.Min(maxNumber, useNumber));
        inputNumber.value = useNumber.ToString();
        renewCost();
    }

    private void OnMaxClick(GameObject go)
    {
        // The quantity is set directly to the cap, with no clamp to 1.
        useNumber = maxNumber;
        inputNumber.value = useNumber.ToString();
        renewCost();
    }

    /// <summary>
    /// OnConfirmClick invokes each non-null callback in this order: OnConfirmAction,
    /// OnConfirmHandle, OnBuyConfirmAction, OnConfirmHandle2.
    /// </summary>
    public System.Action<ShopSale, int> OnConfirmAction;

    public System.Action<ShopSale, ShopType, int> OnBuyConfirmAction;

    private System.Action<int> OnConfirmHandle;

    private System.Action<ShopItem_UI> OnConfirmHandle2;

    private int ActionArg;

    private void OnConfirmClick(GameObject go)
    {
        // The RMB check uses the single-unit CostValue. When it fails, the RMB shop opens and the
        // method returns without running callbacks or closing.
        if (cur_saleData != null &&
            cur_saleData.CostType == GameValueType.RMB &&
            !GamerValidateHelper.ValidateCost(LocalCache.Gamer, cur_saleData.CostType, cur_saleData.CostValue))
        {
            UIManager.OpenRMBShop();
            return;
        }

        if (OnConfirmAction != null)
        {
            OnConfirmAction(cur_saleData, useNumber);
        }

        if (OnConfirmHandle!=null)
        {
            OnConfirmHandle(ActionArg);
        }

        if (OnBuyConfirmAction != null)
        {
            OnBuyConfirmAction(cur_saleData, mType, useNumber);
        }

        if (OnConfirmHandle2!=null)
        {
            OnConfirmHandle2(mSaleItemData);
        }

        Close();
    }

    public void OnNumberInputConfirm()
    {
        try
        {
            // Text that is non-numeric or too large for an int throws here. The empty catch then
            // leaves useNumber and the field unchanged.
            int input = int.Parse(inputNumber.value);
            useNumber = input;
            // Typed values are clamped, for example "0" becomes 1 and "7" with a cap of 5 becomes
            // 5.
            useNumber = Mathf.Max(1, useNumber);
            useNumber = Mathf.Min(maxNumber, useNumber);
            inputNumber.value = useNumber.ToString();
            renewCost();
        }
        catch
        {
            
        }
    }

    private UIAtlas mCostAtlas;
}
