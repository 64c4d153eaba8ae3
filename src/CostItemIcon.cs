/*
 * Shows one required cost, either an item or a game value, as an icon with a have/need label that
 * is red when the gamer is short and green otherwise. SetData and SetGameValue store the shown
 * cost in matItem, and the click and tooltip handlers wired in Start read it, forwarding clicks to
 * OnItemClickEvent and showing the item tip.
 */
using System;
using Destiny.Game;
using UnityEngine;

public class CostItemIcon : MonoBehaviour
{
	public ItemIcon Item;
	public UILabel txtName;
	public UILabel txtCostNum;

	/// <summary>
	/// Null after Reset; clicks and tooltips do nothing while it is null.
	/// </summary>
	public MaterialItem matItem;
	public Action<MaterialItem> OnItemClickEvent;

	/// <summary>
	/// Only SetGameValue sets this.
	/// </summary>
	public GameValue costValue;
    public bool NameNeedRarity = true;

	void Start()
	{
        // += adds these handlers to any already on the listener instead of replacing them.
        UIEventListener.Get(gameObject).onClick += OnItemClick;
        UIEventListener.Get(gameObject).onTooltip += onItemToolTip;
	}

	public void SetData(MaterialItem mItem, bool neeTip=true)
	{
		matItem = mItem;
        Item.ShowTip = neeTip;
		Item.SetItemNumber("0");
		Item.SetData(new Item(mItem.ItemID, mItem.ActuralNumber));
        if (txtName != null)
        {
            txtName.text = mItem.ItemName;
            if (NameNeedRarity)
            {
                txtName.color = UIHelper.GetColorByRarity(mItem.Data.Rarity);
            }
        }

	    // With ActuralNumber 3 and Number 5 the label reads a red 3 followed by /5 in NGUI color
	    // markup; with 5 and 5 the 5 is green.
	    Color c = mItem.ActuralNumber < mItem.Number ? Color.red : Color.green;
	    txtCostNum.text = string.Format("[{0}]{1}[-]/{2}", UnityHelper.EncodeColor(c), mItem.ActuralNumber, mItem.Number);
	}

	public void SetData(Item item, bool needTip = true)
	{
        // A null item hides this icon's GameObject.
        if (item == null)
	    {
	        UnityHelper.SetGOActive(this, false);
	        return;
	    }

        UnityHelper.SetGOActive(this, true);
	    // The amount held comes from the gamer's item list, matched by ItemID.
	    matItem = new MaterialItem(item , ItemHelper.GetItemNumber(LocalCache.Gamer.ItemList, item.ItemID));
		SetData(matItem, needTip);
	}

	public void SetGameValue(GameValue data)
	{
		// A null value resets only the icon; matItem, costValue and the label keep what the
		// previous call set.
		if (data == null)
		{
			Item.Reset();
			return;
		}

		// matItem is built from the value so that clicks and tooltips also work for game-value
		// costs.
		matItem = new MaterialItem{ValueType = data.Type , Number = data.Value};
		costValue = data;
		Item.SetItemNumber("0");
	    // The gamer's current amount of this value type becomes the shown number and the left side
	    // of the label.
	    int actulValue = GameValueHelper.GetGameValue(LocalCache.Gamer, data.Type);
        Item.SetGameValue(new GameValue(){Value = actulValue, Type = data.Type});
	    Color c = actulValue < data.Value ? Color.red : Color.green;
        txtCostNum.text = string.Format("[{0}]{1}[-]/{2}", UnityHelper.EncodeColor(c), actulValue, data.Value);
	}

	public void Reset()
	{
		matItem = null;

		Item.Reset();
		txtCostNum.text = "0";
	}

	void OnItemClick(GameObject go)
	{
		if (OnItemClickEvent != null && matItem != null)
		{
			OnItemClickEvent(matItem);
		}
	}

    void onItemToolTip(GameObject go, bool isToolTip)
    {
        // Without stored data there is no tip to show or hide.
        if (matItem == null)
            return;

        if (isToolTip)
            Tip.ShowItemTip(matItem.ToItem(), go);
        else
            Tip.Hide();
    }
}
//class_CostItemIcon End
