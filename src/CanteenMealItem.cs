/*
 * Displays one meal row in the canteen meal panel and picks its state in this order of precedence:
 * active buff, cooldown, edible, unavailable. The buff and cooldown states run a one-second
 * countdown through TimerManager. When the countdown reaches zero, the row asks the controller's
 * meal content to rebuild the whole panel from current data. The timer is dropped on disable and
 * added again on enable while bRanTick is set. Eat clicks are forwarded as the meal ID, and make
 * or get clicks open the kitchen or a material source list.
 */
using System;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class CanteenMealItem : MonoBehaviour, IDataFill
{
    public ItemIcon MealIcon;
    public UILabel TxtMealName;
    public UILabel TxtMealNum;
    public UILabel TxtMealDesc;
    public CostValueButton BtnEat;
    public ButtonBase BtnMake;
    public ButtonBase btnGet;
    public UILabel txtDurationName;
    public UILabel TxtDuration;
    public UISprite spDark;

    public Action<int> ButtonClick;

    /// <summary>
    /// Controller passed in by SetData; it is used to rebuild the panel when a countdown ends and
    /// to open the kitchen.
    /// </summary>
    private CanteenBuildingController _contoller;
    private int mealID;
    private int remainTime;
    private Meal_UI mMeal;
    /// <summary>
    /// True while a buff or cooldown countdown is running, so OnEnable can restore the task that
    /// OnDisable removed.
    /// </summary>
    private bool bRanTick;
    private GameObject _apertureEffect;

    void Start()
    {
        UIEventListener.Get(BtnEat.gameObject).onClick = OnUseClick;
        UIEventListener.Get(BtnMake.gameObject).onClick = OnMakeClick;
        UIEventListener.Get(btnGet.gameObject).onClick = onGetBtnClick;
    }

    void OnEnable()
    {
        if (bRanTick)
        {
            TimerManager.AddTask(1, OnRefresh);
        }
    }

    void OnDisable()
    {
        TimerManager.RemoveTask(OnRefresh);
    }

    //bind data
    public void SetData(object obj, CanteenBuildingController _contoller)
    {
        mMeal = (Meal_UI) obj;
        // A null argument is skipped, which keeps the previous controller and widgets.
        if (mMeal == null)
        {
            return;
        }

        this._contoller = _contoller;
        mealID = mMeal.Data.MealID;
        MealIcon.SetMeal(mMeal.Data, mMeal.Data.Icon);

        if (mMeal.Meal != null)
        {
            // A count of one or less shows no number; 4 shows "4".
            MealIcon.SetItemNumber(mMeal.Meal.Number <= 1 ? string.Empty : mMeal.Meal.Number.ToString());
        }

        TxtMealName.text = mMeal.Data.Name;
        TxtMealDesc.text = mMeal.Data.Description;

        // All optional widgets are hidden, the overlay is collapsed and the count is hidden before
        // the state branch, so a reused row starts blank; the first read of CDEffect here creates
        // the aperture effect.
        UnityHelper.SetGOActive(BtnEat, false);
        UnityHelper.SetGOActive(BtnMake, false);
        UnityHelper.SetGOActive(btnGet, false);
        UnityHelper.SetGOActive(TxtDuration, false);
        spDark.transform.localScale = Vector3.zero;
        UnityHelper.SetGOActive(CDEffect, false);
        MealIcon.NeedNum = false;

        // Buff state: a label in a 22-point font and a countdown to the buff's expiry, plus the
        // aperture effect.
        if (mMeal.HasBuff)
        {
            UnityHelper.SetGOActive(TxtDuration, true);
            txtDurationName.fontSize = 22;
            txtDurationName.text = TranslationHelper.Translate("Msg_CXSJ");
            remainTime = (int) TimeHelper.GetRemainTime(mMeal.Buff.ExpiredTime);
            TxtDuration.text = TimeHelper.GetRemainTimeStr3(remainTime);
            bRanTick = true;
            TimerManager.AddTask(1, OnRefresh);
            UnityHelper.SetGOActive(CDEffect, true);
        }
        else if (mMeal.IsCDing)
        {
            UnityHelper.SetGOActive(TxtDuration, true);
            txtDurationName.fontSize = 18;
            txtDurationName.text = TranslationHelper.Translate("Msg_JLXCSYSY");
            remainTime = (int) TimeHelper.GetRemainTime(mMeal.Meal.NextReadyTime);
            TxtDuration.text = TimeHelper.GetRemainTimeStr3(remainTime);
            bRanTick = true;
            TimerManager.AddTask(1, OnRefresh);
        }
        else if (mMeal.CanEat)
        {
            MealIcon.NeedNum = true;
            BtnEat.txtCost.text = mMeal.Data.FullValue.ToString();
            UnityHelper.SetGOActive(BtnEat, true);
            // The eat button is disabled, not hidden, when the player owns none of this meal.
            BtnEat.SetButtonEnable(mMeal.Meal.Number > 0, false);
        }
        else
        {
            MealIcon.NeedNum = true;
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
        // With 2 seconds left, the ticks show 1 and then 0; on the tick that reaches 0, the task
        // stops, bRanTick is cleared and the whole panel is rebuilt from current data.
        remainTime--;
        TxtDuration.text = TimeHelper.GetRemainTimeStr3((int) Mathf.Round(remainTime));

        if (remainTime <= 0)
        {
            TimerManager.RemoveTask(OnRefresh);
            bRanTick = false;
            _contoller.MealContent.RefreshDisplay();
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
        if (mMeal == null)
        {
            return;
        }

        // A meal that can be activated opens the kitchen through the controller. Otherwise the
        // food table and then the meal table are searched for a material source list, with the
        // canteen room as the last resort.
        if (CanteenUIHelper.IsMealCanActive(mMeal.Data.MealID))
        {
            _contoller.Kitchen();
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

    /// <summary>
    /// Empty; binding goes through the two-argument overload, which also needs the controller.
    /// </summary>
    public void SetData(object obj)
    {
    }

    public GameObject CDEffect
    {
        get
        {
            // The effect is created on first read under the meal icon with an identity local
            // transform, then cached.
            if (_apertureEffect == null)
            {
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
