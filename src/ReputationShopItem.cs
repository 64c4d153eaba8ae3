/*
 * Fills one reputation-shop cell from a ShopSale and forwards clicks on it. SetData casts and
 * stores the sale, then renewData calls Reset before filling the icon, name and cost and turning
 * overlays on or off for the stack limit, bought state and reputation lock. Overlays are shown and
 * hidden by setting localScale to one or zero rather than by activation. Start registers the click
 * handler, which passes the stored sale to OnItemClickEvent; a bought item disables the collider,
 * so it gets no clicks.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;
using System.Collections;
using Destiny.Framework;
using System.Collections.Generic;
using System;

public class ReputationShopItem : MonoBehaviour, IDataFill
{
    public ItemIcon Item;
    public UILabel TxtName;
    public Transform transCost;
    public UISprite spCost;
    public UILabel txtCostNum;
    public Transform transLimit;
    public UILabel TxtLimitTimes;
    public Transform transDark;
    public Transform transLimitMax;
    public Transform transAlready;
    public Transform transLocked;
    public UILabel txtRepLevel;
    public Transform transOnly;
    public Transform transRate;
    public UILabel txtRate;
    public Action<ShopSale> OnItemClickEvent;
    public ShopSale saleData;
    private BoxCollider mCollider;

    void Awake()
    {
        mCollider = GetComponent<BoxCollider>();
        mCollider.enabled = true;
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    void OnItemClick(GameObject go)
    {
        // Both the listener and the sale must be set, so clicks before SetData do nothing.
        if (OnItemClickEvent != null)
        {
            if (saleData != null)
            {
                OnItemClickEvent(saleData);
            }
        }
    }

    public void SetData(object obj)
    {
        // A non-ShopSale argument throws InvalidCastException here.
        saleData = (ShopSale)obj;
        renewData(saleData);
    }

    private void renewData(ShopSale data)
    {
        // Reset runs first so that overlays from a previously shown sale do not stay visible when
        // this cell is reused.
        Reset();
        Item.SetData(new Destiny.Game.Item(data.ItemID, data.Number));
        Item.NeedNum = data.Number > 0;
        TxtName.text = data.Data.Name;
        transCost.localScale = Vector3.one;
        txtCostNum.text = MathHelper.ToDigital(data.CostValue);
        UIHelper.SetIcon(spCost, UIHelper.GetCostTypeSpriteName(data.CostType), "icon_gold");
        // Compares the cost against the gamer's current amount of that cost type.
        UnityHelper.CheckValue(txtCostNum, data.CostValue, GameValueHelper.GetGameValue(LocalCache.Gamer, data.CostType));
        // With MaxStack at zero, the limit and only-once markers keep their earlier scale.
        if (data.MaxStack > 0)
        {
            transLimit.localScale = data.IsFixed ? Vector3.zero : Vector3.one;
            TxtLimitTimes.text = data.Stack.ToString();
            transOnly.localScale = data.IsFixed ? Vector3.one : Vector3.zero;
        }
        if (data.HasBought)
        {
            transDark.localScale = Vector3.one;
            if (data.IsFixed)
            {
                transAlready.localScale = Vector3.one;
            }
            else
            {
                transLimitMax.localScale = Vector3.one;
            }
            // Disabling the collider blocks OnItemClick for sold-out items until the next Reset.
            mCollider.enabled = false;
        }
        if (data.RequireReputationID != 0)
        {
            var rep = ReputationUIHelper.GetReputation(data.RequireReputationID);
            // A missing reputation counts as locked; the lock hides the limit and only-once
            // markers.
            if (rep == null || rep.Level < data.RequireReputationLevel)//未解锁声望
            {
                transOnly.localScale = Vector3.zero;
                transLimit.localScale = Vector3.zero;
                transLocked.localScale = Vector3.one;
                // The required level fills {0}, followed by two translated strings.
                txtRepLevel.text = string.Format("{0}"+TranslationHelper.Translate("Msg_J")+ string.Empty + TranslationHelper.Translate("Msg_KGM") + string.Empty, data.RequireReputationLevel);
            }
        }
    }

    private void Reset()
    {
        mCollider.enabled = true;
        Item.NeedNum = false;
        transLimit.localScale = Vector3.zero;
        transLimitMax.localScale = Vector3.zero;
        transCost.localScale = Vector3.zero;
        transAlready.localScale = Vector3.zero;
        transDark.localScale = Vector3.zero;
        transLocked.localScale = Vector3.zero;
        txtRepLevel.text = string.Empty;
    }

}
