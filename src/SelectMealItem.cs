/*
 * Selectable meal cell: SetData binds a MealSource to the icon and disables the cell when
 * CanteenUIHelper reports that the meal cannot be activated. A click hands this cell to
 * OnMealAction. IsSelect only shows or hides the highlight, and MealID reads 0 until data is
 * bound.
 */
using System;
using Destiny;
using Destiny.Game;

public class SelectMealItem : UnityEngine.MonoBehaviour, IDataFill
{
    public ItemIcon Item;
    public UnityEngine.Transform transSelect;

    public Action<SelectMealItem> OnMealAction;

    public MealSource mealData;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnMealClick;
    }

    public bool IsSelect
    {
        set
        {
            transSelect.localScale = value ? UnityEngine.Vector3.one : UnityEngine.Vector3.zero;
        }
    }

    public int MealID
    {
        get
        {
            return mealData == null ? 0 : mealData.MealID;
        }
    }

    public void SetData(object obj)
    {
        MealSource data = (MealSource)obj;
        mealData = data;
        Item.SetMeal(data, data.Icon1);

        UIHelper.SetButtonEnable(gameObject, CanteenUIHelper.IsMealCanActive(data.MealID));
    }

    private void OnMealClick(UnityEngine.GameObject go)
    {
        if (OnMealAction != null)
        {
            OnMealAction(this);
        }
    }
}
