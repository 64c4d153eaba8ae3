/*
 * Shows an item with its sale value, giving the amount as text and a sprite chosen by the value's
 * type.
 */
using UnityEngine;
using Destiny.Game;

public class EquipSalePrompt : MonoBehaviour
{
	public ItemIcon itemIcon;
	public UILabel txtCost;
	public UISprite spriteCost;
	
	public void SetData(Item item, GameValue costValue)
	{
		itemIcon.SetData(item);
		txtCost.text = costValue.Value.ToString();
		spriteCost.spriteName = UIHelper.GetCostTypeSpriteName(costValue.Type);
	}
}
