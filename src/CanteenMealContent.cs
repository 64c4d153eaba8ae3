/*
 * Fills the canteen meal panel with a fullness bar and two grids of CanteenMealItem rows: one grid
 * for meals in cooldown and one for all other meals. RefreshDisplay reads the gamer's canteen data
 * and splits the Meal_UI list from CanteenUIHelper. It binds rows taken from a shared cache, using
 * one running index across both grids, then lays out the table and the scroll view after a short
 * delay. Eat clicks from rows go to the building controller, which is looked up again if Start did
 * not find it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class CanteenMealContent : MonoBehaviour
{
    public ProgressBar pbGamerFull;
    public UIScrollView mScroller;
    public UITable tableGridOuter;
    public UILabel txtEatTitle;
    public UIGrid gridEatOuter;
    public UILabel txtEatNone;
    public UILabel txtFoodTitle;
    public UIGrid gridFoodOuter;

    private CanteenBuildingController _contoller;
    /// <summary>
    /// Rows reused across refreshes; because one index runs through both grids, a cached row can
    /// move from one grid to the other.
    /// </summary>
    private List<CanteenMealItem> listCacheItem = new List<CanteenMealItem>();

    void Awake()
    {
    }

    void Start()
    {
        _contoller = FindObjectOfType<CanteenBuildingController>();
        // Opening the panel clears the canteen meal notification bubble.
        NotifyManager.Instance.DispatchAction(NotifyType.Remove_Bubble, NotifyType.Canteen_Meal);
    }

    public void RefreshDisplay()
    {
        GamerCanteenData data = LocalCache.Gamer.CanteenData;
        if (data == null)
        {
            return;
        }

        //饥饿值进度
        var maxFull = CanteenHelper.GetGamerMaxFull();
        // Fullness is capped at the maximum, and the bar shows the room that is left. With a
        // maximum of 100 and a FullValue of 30, it reads 70 of 100; any value of 100 or more reads
        // 0.
        var fullValue = Mathf.Min(maxFull, data.FullValue);
        pbGamerFull.SetValue(maxFull - fullValue, maxFull);

        if (_contoller == null)
        {
            _contoller = FindObjectOfType<CanteenBuildingController>();
        }

        List<Meal_UI> listMealUI = CanteenUIHelper.GetMealUIList();

        //冷却中食物
        List<Meal_UI> listCDingMeal = listMealUI.FindAll(t => t.IsCDing);
        int count = listCDingMeal.Count;
        int cacheIndex = 0;
        for (int i = 0; i < count; i++)
        {
            var item = _getMealItem(cacheIndex, gridEatOuter.transform);
            item.SetData(listCDingMeal.Get(i), _contoller);
            cacheIndex++;
        }
        gridEatOuter.repositionNow = true;
        UnityHelper.SetGOActive(txtEatNone, listCDingMeal.Count == 0);

        //可用食物
        List<Meal_UI> listCanUseMeal = listMealUI.Where(t => !t.IsCDing).OrderByDescending(t => t.CanEat).ToList();
        count = listCanUseMeal.Count;
        for (int i = 0; i < count; i++)
        {
            var item = _getMealItem(cacheIndex, gridFoodOuter.transform);
            item.SetData(listCanUseMeal.Get(i), _contoller);
            cacheIndex++;
        }
        gridFoodOuter.repositionNow = true;
        UnityHelper.SetGOActive(txtFoodTitle, listCanUseMeal.Count != 0);

        _contoller.StartCoroutine(ResetPosition());

        // Toggling the scroll view off and on re-runs its enable handling; RenewDisplay performs
        // only this step for outside callers.
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
    }

    IEnumerator ResetPosition()
    {
        // The short wait lets the grids act on their repositionNow flags before the outer table
        // and the scroll view are laid out.
        yield return new WaitForSeconds(0.01f);
        tableGridOuter.Reposition();
        mScroller.ResetPosition();
    }

    //外部调用刷新适应物品条目位置
    public void RenewDisplay()
    {
        UnityHelper.SetGOActive(mScroller, false);
        UnityHelper.SetGOActive(mScroller, true);
    }

    void OnEatClick(int mealID)
    {
        _contoller.MealEat(mealID);
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.CanteenEatFood, false);
    }

    void OnLockItemClick(int mealID)
    {
    }

    void OnActiveClickHandler(int mealID)
    {
        _contoller.MealActive(mealID);
    }

    /// <summary>
    /// Fetches or creates the cached row at the given index, reparents it under the given grid with
    /// an identity local transform, wires its eat click and activates it.
    /// </summary>
    CanteenMealItem _getMealItem(int index, Transform outer)
    {
        CanteenMealItem item = UnityHelper.CreateComponent(listCacheItem, index,
            "UI/Components/Canteen/CanteenMealItem", outer);
        item.transform.parent = outer;
        item.transform.localPosition = Vector3.zero;
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);
        item.transform.localScale = Vector3.one;
        item.ButtonClick = OnEatClick;
        UnityHelper.SetGOActive(item, true);

        return item;
    }
}
