/*
 * Drives the smithy queue slots: each SmithyForgingItem is paired by index with a queue config and
 * shows the reservation whose Index equals that config's Order, or the bare config if there is
 * none. Slot callbacks route to the SmithyBuildingController: idle slots open ore choice, working
 * slots can be finished early for a diamond cost, and finished slots collect rewards. The red dot
 * is shown by scaling it to one when any slot has a reward and to zero otherwise. Returning from
 * pause redraws everything.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SmithyMeltingContent : MonoBehaviour
{
    public List<SmithyForgingItem> ListForgingItem;

    public GameObject redpointObj;

    private SmithyBuildingController _controller;
    private void Start()
    {
        this._controller = FindObjectOfType<SmithyBuildingController>();
        for (int i = 0; i < this.ListForgingItem.Count; i++){
            ListForgingItem.Get(i).UnlockAction = UnlokcHandler;
            ListForgingItem.Get(i).IdleAction = IdleHandler;
            ListForgingItem.Get(i).WorkingAction = FastHander;
            ListForgingItem.Get(i).RewardAction = RewardHandler;
            ListForgingItem.Get(i).RedPointNotify = RedPointNotify;
        }
    }
    private void OnApplicationPause(bool isPause) {
        if(!isPause){
            RefreshDisplay();
        }
    }

    /// <summary>
    /// Set to the slot index when an idle slot is clicked; every RefreshDisplay resets it to 0.
    /// </summary>
    private int queueIndex = 0;


	public void RefreshDisplay(bool openOreChoose = false)
	{
        this.queueIndex = 0;
        List<SystemQueueConfig> listSystemQueue = LocalCache.Gamer.SmithyData.Data.QueueList;
        List<SmithyReserve> listReserve = LocalCache.Gamer.SmithyData.ReserveList;
        bool hasReward = false;
        for (int i = 0; i < listSystemQueue.Count; i++)
		{
            // Configs beyond the number of slot views are ignored, and slot views beyond the
            // configs are left as they were.
            if (ListForgingItem.Count > i) {
                var config = listSystemQueue.Get<SystemQueueConfig>(i);
                var item = ListForgingItem.Get<SmithyForgingItem>(i);
                
                var reserve = listReserve.Find(t => t.Index == config.Order);
                if (reserve != null) {
                    item.SetData(reserve);
                }
                else {
                    item.SetData(config);
                }

                hasReward = item.HasReward ? true : hasReward;
            }
		}
        this.redpointObj.transform.localScale = hasReward ? Vector3.one : Vector3.zero;
        // Opens ore choice for the first empty reservation in list order; the true flag is passed
        // to ShowOreContent. If none is empty, nothing opens.
        if (openOreChoose) {
            var firstEmpty = listReserve.Find(t => t.IsEmpty);
            int index = firstEmpty == null ? -1 : firstEmpty.Index;
            if (index >= 0) {
                this._controller.ShowOreContent(index, true);
            }
        }
    }
    private void IdleHandler(int index) {
        queueIndex = index;
        _controller.ShowOreContent(queueIndex);
    }
    private void UnlokcHandler(SystemQueueConfig config) {
        if (config != null) {
            UIManager.ShowMessage(this, TranslationHelper.Translate("Msg_XQKJ") + config.TechName);
        }
    }
    private void FastHander(int index, SmithyReserve data) {
        // Slots flagged ForbidFast only get a message and never a cost check.
        if (data.ForbidFast) {
            UIManager.ShowTransMessage(this, "GameExceptionType_SmithyReserveUnableFast");
            return;
        }
        GameValue diamondCost;
        diamondCost = new GameValue() { Type = GameValueType.RMB, Value = SmithyUIHelper.GetReserveCompleteCost(data) };
        // If the player cannot pay, the RMB shop opens instead of the confirm dialog;
        // CompleteReserve runs only when the dialog is accepted.
        if(!LocalCache.Gamer.ValidateCost(diamondCost.Type,diamondCost.Value)){
             UIManager.OpenRMBShop();
            return;
        }
        Confirm.Show(string.Empty + TranslationHelper.Translate("Msg_LKWC") + string.Empty,
                    string.Empty + TranslationHelper.Translate("Msg_SFRTZLKWC") + string.Empty,
                    diamondCost.Type, diamondCost.Value, () =>
                    {
                        this._controller.CompleteReserve(index);                        
                       
                    });
    }
    private void RewardHandler(int index) {
        this._controller.GetReserveItem(index);
    }


    /// <summary>
    /// Recomputes the red dot from the slots' current state without reloading data, skipping null
    /// slots and a missing red dot object.
    /// </summary>
    private void RedPointNotify()
    {
        bool hasReward = false;
        for (int i = 0; i < this.ListForgingItem.Count; i++)
        {
            var item = this.ListForgingItem.Get(i);
            if (item == null)
                continue;
            hasReward = item.HasReward ? true : hasReward;
        }
        if (this.redpointObj != null) {
            this.redpointObj.transform.localScale = hasReward ? Vector3.one : Vector3.zero;
        }
    }
}
