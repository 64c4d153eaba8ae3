/*
 * Fills one shop row from a ShopSale: icon, name, price, currency sprite, stock, sold state and
 * required ranking-match group. SetData calls Clear first, so a row can be refilled without
 * keeping an earlier sale's sold marker or disabled collider.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class RankingGameShopItem : MonoBehaviour
{
    public ItemIcon ItemIcon;
    public UILabel TxtName;
    public UILabel TxtPrice;
    public UISprite CostSprite;
    public GameObject spriteSaled;

    public GameObject discountObj;
    public UILabel TxtDiscount;
    public UILabel TxtLimitTimes;
    public UILabel TxtLimitRankLevel;

    public ShopSale MSaleData;
    public ItemSource ItemData;

    private BoxCollider mCollider;

    public ShopType MType;
    void Awake()
    {
        // The collider is cached here because Clear and SetData toggle it later.
        mCollider = GetComponent<BoxCollider>();
        mCollider.enabled = true;
    }

    public void SetData(ShopSale sale,ShopType type = ShopType.Unknown)
    {
        Clear();

        MSaleData = sale;
        // Passing Unknown keeps the row's previous MType.
        MType = (type == ShopType.Unknown) ? MType : type;

        ItemData = SourceCache<ItemSource>.GetSource(MSaleData.ItemID);
        // If the item source is missing, the method returns with the sale stored but no fields
        // filled.
        if (ItemData == null) return;

        this.ItemIcon.SetData(new Item() { ItemID = ItemData.ItemID, Number = MSaleData.Number });
        this.ItemIcon.NeedNum = true;


        TxtName.text = ItemData.Name;

        TxtPrice.text = MSaleData.CostValue.ToString();

        CostSprite.spriteName = UIHelper.GetCostTypeSpriteName(MSaleData.CostType);

        // The limit label is shown only when MaxStack differs from 9999.
        UnityHelper.SetGOActive(TxtLimitTimes, MSaleData.MaxStack != 9999);
        TxtLimitTimes.text = MSaleData.Stack.ToString();
        
        // A bought sale shows the sold marker and disables the collider.
        if (MSaleData.HasBought)
        {
            spriteSaled.SetActive(true);
            mCollider.enabled = false;
        }

        if (sale.RequireRankingMatchGroup > 0)
        {
            TxtLimitRankLevel.text = sale.RequireRankingMatchGroup.ToString();
            TxtLimitRankLevel.transform.parent.gameObject.SetActive(true);
            UnityHelper.SetGOActive(TxtLimitRankLevel, true);

            // The label and its parent label turn brown when the player's group meets the
            // requirement, red otherwise. Example: group 3 with requirement 5 gives red.
            TxtLimitRankLevel.color = LocalCache.Gamer.RankingMatchData.Group >= sale.RequireRankingMatchGroup
                ? new Color(100 / 255f, 65 / 255f, 35 / 255f)
                : Color.red;

            TxtLimitRankLevel.transform.parent.GetComponent<UILabel>().color =
                LocalCache.Gamer.RankingMatchData.Group >= sale.RequireRankingMatchGroup
                    ? new Color(100/255f, 65/255f, 35/255f)
                    : Color.red;
        }
        else
        {
            // Both the label and its parent, activated in the other branch, are hidden because
            // this item may be reused.
            UnityHelper.SetGOActive(TxtLimitRankLevel, false);
            TxtLimitRankLevel.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets state that SetData may have changed, so a reused row starts clickable and unmarked.
    /// </summary>
    public void Clear()
    {
        MSaleData = null;
        ItemData = null;
        mCollider.enabled = true;
        spriteSaled.SetActive(false);

    }
}
