/*
 * Displays one food item's icon, count and the experience it grants. Refresh redraws only the
 * icon, from the stored food.
 */
using UnityEngine;
using System;
using Destiny.Framework;
using Destiny.Game;

public class HeroEatFoodItem : MonoBehaviour, IDataFill
{
    public FoodItem_UI Food;
    public ItemIcon itemIcon;
    public UILabel ExpLabel;
    public void SetData(object obj)
    {
        FoodItem_UI fooditem = (FoodItem_UI)obj;
        Food = fooditem;
        itemIcon.SetData(fooditem.Item);
        itemIcon.NeedNum = true;
        // Experience is BaseExp scaled by the percentage Ratio and rounded by Convert.ToInt32. For
        // example, 500 at 150 gives 750.
        ExpLabel.text = Convert.ToInt32(fooditem.BaseExp * (fooditem.Ratio/100.0)).ToString();
    }

    public void Refresh()
    {
        itemIcon.SetData(Food.Item);
    }
}
