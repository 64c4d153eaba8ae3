/*
 * Shop cell for one smithy sale. It looks up the item definition, shows icon, name, price and cost
 * type, and blocks clicks on sold entries.
 */
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class SmithyEquipShopItem : MonoBehaviour,IDataFill
{
    public ItemIcon ItemIcon;
    public UILabel TxtName;
    public UILabel TxtPrice;
    public UISprite CostSprite;

    public GameObject spriteSaled;
    public GameObject discountObj;
    public UILabel TxtDiscount;

    public SmithySale saleData;
    public ItemSource ItemData;

    private BoxCollider mCollider;
    // Use this for initialization
    void Awake () 
    {
        mCollider = GetComponent<BoxCollider>();
        mCollider.enabled = true;
    }
	
    public void SetData(object obj)
    {
        // Clearing first resets the sold mark and collider, so a reused cell does not carry a
        // previous sale's state.
        Clear();
        saleData = (SmithySale)obj;
        this.ItemData = SourceCache<ItemSource>.GetSource(saleData.ItemID);

        // An ID with no ItemSource leaves the cell cleared and returns without drawing.
        if(ItemData == null)
        {
            return;
        }

        ItemIcon.SetData(new Item() { ItemID = ItemData.ItemID, Number = saleData.Number });
        TxtName.text = ItemData.Name;
        TxtPrice.text = saleData.CostValue.ToString();
        CostSprite.spriteName = UIHelper.GetCostTypeSpriteName(saleData.CostType);
        if(saleData.IsSold)
        {
           spriteSaled.SetActive(true);
            mCollider.enabled = false;
        }
    }


    public void Clear()
    {
        saleData = null;
        ItemData = null;
        mCollider.enabled = true;
        spriteSaled.SetActive(false);
    }
}
