/*
 * Recipe picker panel. RenewData lists each makeable meal as a SelectMealItem, and selecting an
 * item fills the detail area. Confirm reports the chosen meal, together with the index given to
 * RenewData, through OnMealChoose and then hides the panel. The detail area shows cost and time
 * for a meal the player already has, or otherwise the first source for its recipe item. The
 * selection lives in _curMealItem, and the old item is cleared before the new one is marked.
 */
using System;
using System.Collections.Generic;

using Destiny.Framework;
using Destiny.Game;
using UnityEngine;
using System.Linq;


/// <summary>
/// 菜谱/选择菜品的栏目
/// </summary>
public class SelectMealContent : EffectAnimator
{
    public UISprite spMeal;
    public UILabel txtName;
    public UILabel txtDesc;
    public UIGrid gridMealOuter;
    public UIScrollView mealScroller;
    public GameObject gettedObj;//已激活显示
    public CostValueButton btnMake;//制作按钮

    public UILabel txtTime;

    public GameObject FromObj;
    public MaterialFromItem itemFrom;
    public UILabel txtNoneFrom;

    public Action<int, int> OnMealChoose;

    private List<SelectMealItem> listMealItem = new List<SelectMealItem>();
    /// <summary>
    /// The index given to RenewData. It is passed back unchanged through OnMealChoose and reused by
    /// the parameterless RenewData.
    /// </summary>
    private int curIndex;

    private SelectMealItem _curMealItem;

    void Start()
    {
        UIEventListener.Get(btnMake.gameObject).onClick = OnConfirmClick;
        itemFrom.OnGotoAction = onFromClick;
    }

    public void RenewData(int index)
    {
        curIndex = index;
        // Forbidden meals are left out here, while CanteenUIHelper.GetMealUIList keeps them.
        List<MealSource> sourceData = SourceCache<MealSource>.GetSourceList().Where(t => t.SourceVersion >= 0 && !t.ForbidMake).ToList();
        UnityHelper.ReShow(listMealItem, sourceData, _getMealItem, null);
        this.gridMealOuter.Reposition();//展示完后需要reposition 一次
        UnityHelper.SetGOActive(mealScroller, false);
        UnityHelper.SetGOActive(mealScroller, true);

        // Outside the novice guide the first item is selected automatically; during the guide
        // nothing is preselected.
        if (!NoviceManager.InNovice())
        {
            SelectMealItem firstItem = listMealItem.Get(0);
            if (firstItem != null)
            {
                OnMealActionHandler(firstItem);
            }
        }
    }

    public void RenewData()
    {
        RenewData(curIndex);
    }

    private void renewMealData(MealSource mealData)
    {
        spMeal.SetIcon(mealData.Icon);
        txtDesc.text = mealData.Description;
        txtName.text = mealData.Name;

        bool mealActived = CanteenUIHelper.IsMealCanActive(mealData.MealID);

        UnityHelper.SetGOActive(gettedObj, mealActived);
        UnityHelper.SetGOActive(FromObj, !mealActived);
        if (mealActived)
        {
            btnMake.RenewBtn(GameValueType.Money, mealData.MoneyCost);
            // MakeDurationTime is multiplied by 60 before formatting, so 5 becomes 300.
            txtTime.text = TimeHelper.GetTimeText2(mealData.MakeDurationTime * 60);
        }
        else
        {
            ItemSource itemData = CanteenUIHelper.GetRecipeItem(mealData.MealID);
            // Only the first entry of the item's FromList is shown. When no recipe item is found,
            // the no-source label is shown instead.
            Redirection redirection = itemData == null ? null : itemData.FromList.Get(0);
            UnityHelper.SetGOActive(txtNoneFrom, redirection == null);
            UnityHelper.SetGOActive(itemFrom, redirection != null);
            if (redirection != null)
            {
                itemFrom.SetData(redirection);
            }
        }
    }

    private void OnMealActionHandler(SelectMealItem mealItem)
    {
        // Selecting the current item again returns early, so the detail refresh and the choose
        // sound happen only when the selection changes.
        if (_curMealItem == mealItem) return;

        if (_curMealItem != null)
            _curMealItem.IsSelect = false;
        _curMealItem = mealItem;
        _curMealItem.IsSelect = true;

        renewMealData(_curMealItem.mealData);
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.CanteenFoodChoose);
    }

    private void OnConfirmClick(GameObject go)
    {
        // The recipe check only runs when something is selected; with no selection the
        // click does nothing.
        if (_curMealItem == null) return;
        // A meal the player does not own shows the not-activated message and keeps the panel open.
        if (_curMealItem != null && !CanteenUIHelper.IsMealCanActive(_curMealItem.MealID))
        {
            UIManager.ShowTransMessage(this, "Msg_RecipeNotActivated");
            return;
        }

        if (OnMealChoose != null)
        {
            OnMealChoose(curIndex, _curMealItem.MealID);
        }
        SoundManager.Instance.PlaySoundReturnUniqueByType(SoundTriggerType.CanteenMakeFood);
        NGUITools.SetActive(gameObject, false);
    }

    private void onFromClick(Redirection redirection)
    {
        if (redirection != null && _curMealItem != null)
        {
            ItemSource itemData = CanteenUIHelper.GetRecipeItem(_curMealItem.mealData.MealID);
            // The navigation target comes from the clicked redirection, while the item ID is
            // looked up again from the selected meal.
            if (itemData != null && itemData.FromList.Count > 0)
                QuestUIHelper.QuestDirection(redirection, itemData.ItemID, 1, 1);
        }
    }

    SelectMealItem _getMealItem(int index)
    {
        SelectMealItem item = UnityHelper.CreateComponent<SelectMealItem>(listMealItem, index, "UI/Components/Canteen/SelectMealItem", gridMealOuter.transform);
        // Each created item sends its clicks to OnMealActionHandler.
        item.OnMealAction = OnMealActionHandler;
        return item;
    }

}
