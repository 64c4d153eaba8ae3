/*
 * Displays one meal row in the canteen buff list by binding a Meal_UI to an icon, name,
 * description and one of three states. A meal with an active buff shows a countdown, driven by a
 * one-second TimerManager task, and an aperture effect on the icon. A meal that can be eaten shows
 * an eat button with its full value as the cost. Any other meal is darkened and shows make and get
 * buttons, chosen by CanteenUIHelper. Eat clicks are forwarded as the meal ID, while make and get
 * clicks open the canteen room or a material source list.
 */
using System;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class CanteenBuffItem : MonoBehaviour, IDataFill
{
    public ItemIcon MealIcon;
    public UILabel TxtMealName;
    public UILabel TxtMealNum;
    public UILabel TxtMealDesc;
    public CostValueButton BtnEat;
    public ButtonBase BtnMake;
    public ButtonBase btnGet;
    public UILabel TxtDuration;
    public UISprite spDark;

    /// <summary>
    /// Receives the bound meal's ID when the eat button is clicked; if it is left unset, the click
    /// does nothing.
    /// </summary>
    public Action<int> ButtonClick;

    /// <summary>
    /// Seconds left on the buff, seeded from the buff's expiry in SetData and lowered by one on
    /// each OnRefresh tick.
    /// </summary>
    private int remainTime;
    private int mealID;
    private Meal_UI mMeal;
    private GameObject _apertureEffect;

    void Start()
    {
        UIEventListener.Get(BtnEat.gameObject).onClick = OnUseClick;
        UIEventListener.Get(BtnMake.gameObject).onClick = OnMakeClick;
        UIEventListener.Get(btnGet.gameObject).onClick = onGetBtnClick;
    }

    void OnDestroy()
    {
        // Drops the one-second countdown task registered in SetData so that it does not outlive
        // the row.
        TimerManager.RemoveTask(OnRefresh);
    }

    //bind data
    public void SetData(object obj)
    {
        mMeal = (Meal_UI) obj;
        // A null argument returns early and leaves every widget as it was for the previous meal.
        if (mMeal == null)
        {
            return;
        }

        mealID = mMeal.Data.MealID;
        MealIcon.SetMeal(mMeal.Data, mMeal.Data.Icon);

        if (mMeal.Meal != null)
        {
            // A count of one or less shows no number, so 1 shows blank and 3 shows "3".
            MealIcon.SetItemNumber(mMeal.Meal.Number <= 1 ? string.Empty : mMeal.Meal.Number.ToString());
        }

        TxtMealName.text = mMeal.Data.Name;
        TxtMealDesc.text = mMeal.Data.Description;

        // Every optional widget is hidden and the dark overlay collapsed before the state branch,
        // so a reused row carries nothing over from its previous meal; the branches then turn on
        // only what their state needs.
        UnityHelper.SetGOActive(BtnEat, false);
        UnityHelper.SetGOActive(BtnMake, false);
        UnityHelper.SetGOActive(btnGet, false);
        UnityHelper.SetGOActive(TxtDuration, false);
        spDark.transform.localScale = Vector3.zero;
        // The first read of CDEffect here creates the aperture effect.
        UnityHelper.SetGOActive(CDEffect, false);

        // A buff takes precedence over CanEat, and the item count is hidden while the buff runs.
        if (mMeal.HasBuff)
        {
            MealIcon.NeedNum = false;
            UnityHelper.SetGOActive(TxtDuration, true);
            remainTime = (int) TimeHelper.GetRemainTime(mMeal.Buff.ExpiredTime);
            TxtDuration.text = TimeHelper.GetRemainTimeStr2(remainTime);
            // Any earlier one-second task is removed first so that OnRefresh is registered only once.
            TimerManager.RemoveTask(OnRefresh);
            TimerManager.AddTask(1, OnRefresh);
            UnityHelper.SetGOActive(CDEffect, true);
        }
        else if (mMeal.CanEat)
        {
            MealIcon.NeedNum = true;
            BtnEat.txtCost.text = mMeal.Data.FullValue.ToString();
            UnityHelper.SetGOActive(BtnEat, true);
            // The eat button stays visible but is disabled when the player holds none of this
            // meal.
            BtnEat.SetButtonEnable(mMeal.Meal.Number > 0, false);
        }
        else
        {
            MealIcon.NeedNum = true;
            // An unavailable meal is dimmed by scaling the dark overlay to full size.
            spDark.transform.localScale = Vector3.one;

            var isShowMake = CanteenUIHelper.IsShowMake(mMeal.Data);
            UnityHelper.SetGOActive(BtnMake, isShowMake);

            var showGetMaterial = CanteenUIHelper.IsShowGetMaterial(mMeal.Data);
            UnityHelper.SetGOActive(btnGet, showGetMaterial);

            BtnMake.SetButtonEnable(CanteenUIHelper.IsMealCanActive(mMeal.Data.MealID), false);
        }
    }

    void OnRefresh()
    {
        // The count drops before it is shown, so a buff with 3 seconds left shows 2, 1 and 0 on
        // the next three ticks, and the task is removed on the tick that reaches 0.
        remainTime--;
        TxtDuration.text = TimeHelper.GetRemainTimeStr2((int) Mathf.Round(remainTime));

        if (remainTime <= 0)
        {
            TimerManager.RemoveTask(OnRefresh);
        }
    }

    void OnUseClick(GameObject go)
    {
        if (ButtonClick != null)
        {
            ButtonClick(mealID);
        }
    }

    void OnMakeClick(GameObject go)
    {
        // A meal that can already be activated sends the player to the canteen room. Otherwise the
        // food table is tried first and then the meal table; the first match opens its material
        // source list, and the canteen room is the fallback when neither table has the ID.
        if (CanteenUIHelper.IsMealCanActive(mMeal.Data.MealID))
        {
            TowerManager.OpenRoom(TowerRoomType.Canteen);
        }
        else
        {
            ItemSource itemSource = LocalCache.DicItemFoodTable.Get(mMeal.Data.MealID, null);
            if (itemSource == null)
            {
                itemSource = LocalCache.DicItemMealTable.Get(mMeal.Data.MealID, null);
                if (itemSource != null)
                {
                    UIManager.OpenMaterialFromList(new Destiny.Game.Item(itemSource));
                }
                else
                {
                    TowerManager.OpenRoom(TowerRoomType.Canteen);
                }
            }
            else
            {
                UIManager.OpenMaterialFromList(new Destiny.Game.Item(itemSource));
            }
        }
    }

    void onGetBtnClick(GameObject go)
    {
        if (mMeal != null)
        {
            ItemSource itemSource = LocalCache.DicItemFoodTable.Get(mMeal.Data.MealID, null);
            UIManager.OpenMaterialFromList(new Destiny.Game.Item(itemSource));
        }
    }


    public GameObject CDEffect
    {
        get
        {
            if (_apertureEffect == null)
            {
                // The effect is created on first read and parented to the meal icon with an
                // identity local transform, then kept in _apertureEffect for later reads.
                _apertureEffect = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ApertureItem");
                _apertureEffect.transform.parent = MealIcon.transform;
                _apertureEffect.transform.localPosition = Vector3.zero;
                _apertureEffect.transform.localScale = Vector3.one;
                _apertureEffect.transform.localRotation = Quaternion.Euler(Vector3.zero);
            }
            return _apertureEffect;
        }
    }
}
