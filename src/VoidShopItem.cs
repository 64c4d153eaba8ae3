/*
 * Shows one shop sale as a tile. SetData casts its argument to ShopSale, and renewData first hides
 * every overlay and enables the collider. It then shows the cost, the limit or "only" marker, the
 * bought overlays and the reputation lock as the sale requires. Last, it checks the cost label
 * against the player's currency. Overlays are shown or hidden by setting localScale to one or
 * zero. A click passes the sale to OnItemClickEvent.
 */
using UnityEngine;
using Destiny;
using Destiny.Game;
using Destiny.Framework;
using System;

public class VoidShopItem : MonoBehaviour, IDataFill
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

    void Awake()
    {
        // The collider is cached here because Reset and renewData use it, so Awake must run before
        // SetData.
        mCollider = GetComponent<BoxCollider>();
        mCollider.enabled = true;
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    public Action<ShopSale> OnItemClickEvent;

    void OnItemClick(GameObject go)
    {
        if (OnItemClickEvent != null && saleData != null)
            OnItemClickEvent(saleData);
    }

    public void SetData(object obj)
    {
        // An argument that is not a ShopSale throws InvalidCastException.
        saleData = (ShopSale)obj;
        renewData(saleData);
    }

    public ShopSale saleData;

    private BoxCollider mCollider;

    private void renewData(ShopSale data)
    {
        Reset();
        Item.SetData(new Item(data.ItemID, data.Number));
        Item.NeedNum = data.Number > 0;
        TxtName.text = data.Data.Name;

        transCost.localScale = Vector3.one;
        txtCostNum.text = data.CostValue.ToDigital();
        UIHelper.SetIcon(spCost, UIHelper.GetCostTypeSpriteName(data.CostType), "icon_gold");
        // For limited stock, a fixed sale shows the "only" marker, and any other sale shows the
        // limit counter with Stack.
        if (data.MaxStack > 0)
        {
            transLimit.localScale = data.IsFixed ? Vector3.zero : Vector3.one;
            TxtLimitTimes.text = data.Stack.ToString();
            transOnly.localScale = data.IsFixed ? Vector3.one : Vector3.zero;
        }

        // A bought sale gets the dark overlay plus "already" if fixed or "limit max" if not. Its
        // collider is disabled, so the tile stops taking clicks.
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
            mCollider.enabled = false;
        }

        if (data.RequireReputationID != 0)
        {
            Reputation rep = ReputationUIHelper.GetReputation(data.RequireReputationID);
            // A missing reputation counts as below the level. The limit and "only" markers are
            // hidden, and the lock shows the required level.
            if (rep == null || rep.Level < data.RequireReputationLevel)
            {
                transOnly.localScale = Vector3.zero;
                transLimit.localScale = Vector3.zero;
                transLocked.localScale = Vector3.one;
                UIHelper.SetTransFormat(txtRepLevel, "Msg_SHJJKGM", data.RequireReputationLevel);
            }
        }

        if (data != null)
        {
            // Passes the cost and the player's current amount of that currency to
            // UnityHelper.CheckValue for the cost label.
            UnityHelper.CheckValue(txtCostNum, data.CostValue, GameValueHelper.GetGameValue(LocalCache.Gamer, data.CostType), true, false);
        }
    }

    /// <summary>
    /// transOnly is not touched here; it keeps its scale from the previous sale unless renewData
    /// sets it.
    /// </summary>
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
    }
}
