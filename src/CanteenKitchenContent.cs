/*
 * Drives the kitchen tab: a fixed list of hearth items, each set first from the default hearth
 * source's queue entry with matching order, then renewed from the gamer's hearth list. Start finds
 * the building controller in the scene and wires each item's make, fast, reward and unlock actions
 * to the handlers here. Make opens the meal picker, whose choice goes to the controller's
 * MakeMeal; fast completion first checks and confirms an RMB cost; rewards go straight to the
 * controller. The meal picker is created lazily and kept in a static field.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Destiny.Framework;
using Destiny.Game;

public class CanteenKitchenContent : MonoBehaviour
{
    /// <summary>
    /// 视图项
    /// </summary>
    public List<CanteenKitchenItem> ListKitchenItem;

    private CanteenBuildingController _controller;
    /// <summary>
    /// Static, so every instance of this class shares one picker; SelectMealCtx creates it on first
    /// use.
    /// </summary>
    public static SelectMealContent _selectMeal;


    void Start()
    {
        // Uses the first CanteenBuildingController found in the scene; handlers that call
        // _controller depend on Start having run.
        _controller = GameObject.FindObjectOfType<CanteenBuildingController>();

        //设置动作代理程序
        for (int i = 0; i < ListKitchenItem.Count; i++)
        {
            CanteenKitchenItem item = CollectionHelper.Get<CanteenKitchenItem>(ListKitchenItem, i);
            item.MakeMealAction = OnMakeActionHandler;
            item.FastAction = OnFastActionHandler;
            item.RewardAction = OnRewardActionHandler;
            item.UnlockAction = OnUnlockActionHandler;
        }

    }

    public void InitData()
    {
        CanteenHearthSource defaultHearth = SourceCache<CanteenHearthSource>.GetSource(GlobalVar.DefaultCanteenHeartSourceID);
        for (int i = 0; i < ListKitchenItem.Count; i++)
        {
            CanteenKitchenItem item = CollectionHelper.Get<CanteenKitchenItem>(ListKitchenItem, i);
            // Each item gets the default queue entry whose Order equals its Index, or null when
            // none matches.
            item.SetData(defaultHearth.QueueList.Find(t => t.Order == item.Index));
        }

        //已经存在的灶台队列
        RenewData();
    }

    public void RenewData(CanteenHearth hearth = null)
    {

        if (hearth != null)
        {
            // If no item has the hearth's index, Find returns null and the next line throws.
            CanteenKitchenItem item = ListKitchenItem.Find(t => t.Index == hearth.Index);
            item.RenewData(hearth);
        }
        // 初始
        else
        {
            List<CanteenHearth> theList = LocalCache.Gamer.CanteenData.HearthList;
            for (int i = 0; i < ListKitchenItem.Count; i++)
            {
                CanteenKitchenItem item = CollectionHelper.Get<CanteenKitchenItem>(ListKitchenItem, i);
                // Items with no matching hearth in the gamer's list are renewed with null.
                item.RenewData(theList.Find(t => t.Index == item.Index));
            }
        }

    }

    #region Click Action Process

    /// <summary>
    /// 动作1 - 制作膳食
    /// </summary>
    void OnMakeActionHandler(int index)
    {
        //面板界面控制器，点击菜色打开控制器面板
        if (!SelectMealCtx.isActiveAndEnabled)
        {
            // Reading SelectMealCtx creates the picker if needed; it is activated only when
            // hidden, then told which hearth index the meal is for.
            NGUITools.SetActive(SelectMealCtx.gameObject, true);
        }
        SelectMealCtx.RenewData(index);
    }

    /// <summary>
    /// 动作2 - 立即完成
    /// </summary>
    void OnFastActionHandler(int index)
    {
        GameValue _cost = new GameValue { Type = GameValueType.RMB, Value = CanteenUIHelper.GetFastCompleteCost() };

        // When the gamer cannot pay the fast-completion cost, the RMB shop opens instead of the
        // confirm dialog.
        if (!GamerValidateHelper.ValidateCost(LocalCache.Gamer, _cost.Type, _cost.Value))
        {
            UIManager.OpenRMBShop();
            return;
        }

        Confirm
            .Show(
                "[TODO=SoundChagen]" + TranslationHelper.Translate("Msg_LKWC") + "[-]",
                 "[TODO=SoundChagen]" + TranslationHelper.Translate("Msg_SFRTCLKWC") + "[-]",
                _cost.Type,
                _cost.Value,
                () =>
                {
                    // The fast-completion request is sent only after the player confirms.
                    _controller.FastMeal(index);
                }
            );

    }

    /// <summary>
    /// 动作3 - 领取奖励
    /// </summary>
    void OnRewardActionHandler(int index)
    {
        _controller.RewardMeal(index);
    }

    /// <summary>
    /// 动作4 - 解锁
    /// </summary>
    void OnUnlockActionHandler(int index)
    {

    }

    void OnMealChooseHandler(int index, int mealID)
    {
        _controller.MakeMeal(index, mealID);
    }

    #endregion

    public SelectMealContent SelectMealCtx
    {
        get
        {
            if (_selectMeal == null)
            {
                _selectMeal = UnityHelper.CreateContent<SelectMealContent>(this, "UI/Components/Canteen/SelectMealContent", this.transform);
                // The choice handler is bound only when the picker is created, so it stays tied to
                // the instance that first created the shared picker.
                _selectMeal.OnMealChoose = OnMealChooseHandler;
            }
            return _selectMeal;
        }
    }
}
