/*
 * One forging queue slot with four views: locked, idle, working and complete. Each SetData
 * overload first calls Reset to hide every view, then picks a state and stores it in Status. A
 * click runs the Action that matches Status. While working, a 1-second TimerManager task counts
 * the remaining time down; once it passes zero, the task asks the server to re-query the smithy
 * and fires RedPointNotify.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using UnityEngine;

public class SmithyForgingItem : MonoBehaviour
{
    public GameObject IdleObj;
    public GameObject LockObj;
    public UILabel TxtRequireLevel;
    public UILabel txtUnlockPrefix;

    public GameObject WorkingObj;
    public ItemIcon ProductItem;
    public UILabel TxtTime;

    public GameObject CompleteObj;

    public Action<int> IdleAction;
    public Action<int,SmithyReserve> WorkingAction;
    public Action<int> RewardAction;
    public Action<SystemQueueConfig> UnlockAction;
    public Action RedPointNotify;

    private SmithyReserve queueData;
    private SystemQueueConfig queueConfig;
    private int queueIndex;
    private int remainTime;
    /// <summary>
    /// Status codes are -1 locked, 0 idle, 1 working and 2 complete. Reset does not change Status.
    /// </summary>
    private int Status = -1;
    private int totalTime = 1;
    private bool _hasReward;

    void Start()
    {
        UIEventListener.Get(this.gameObject).onClick = OnItemClick;
        txtUnlockPrefix.text = TranslationHelper.Translate("Msg_XQKJ");
    }

    void OnDisable()
    {
        TimerManager.RemoveTask(OnRefresh);
    }
   
    private bool IsClicked;
    private float _clickTime;
    void Update()
    {
        // Click debounce: after a click, further clicks are ignored until more than one second of
        // frame time has passed.
        if (!IsClicked)
        {
            return;
        }
        _clickTime += Time.deltaTime;
        if (_clickTime > 1.0f)
        {
            IsClicked = false;
        }
    }

    public void SetData(SmithyReserve queue)
    {
        // A null queue leaves every view hidden but keeps the previous Status.
        Reset();
        if (queue == null)
        {
            return;
        }
        queueData = queue;
        queueIndex = queue.Index;
        if (queue.IsEmpty)
        {
            Status = 0;
            NGUITools.SetActive(IdleObj, true);
        }
        else if(queue.IsComplete)
        {
            Status = 2;
            NGUITools.SetActive(CompleteObj, true);
            _hasReward = true;
        }
        else if(queue.IsWorking)
        {
            Status = 1;
            NGUITools.SetActive(WorkingObj, true);
            // Special queues show their drop item; others show one of the queued item ID.
            if (!queue.IsSpecial)
            {
                ProductItem.SetData(new Item(queue.ItemID, 1));
            }
            else
            {
                ProductItem.SetData(queue.DropItem);
            }
            // OnRefresh runs once right away, so the time shows before the first tick.
            remainTime = (int) TimeHelper.GetRemainTime(queue.CompleteTime);
            OnRefresh();
            TimerManager.AddTask(1, OnRefresh);
        }
    }

    private void OnRefresh()
    {
        // The label shows the value before decrementing: from 2 it shows 2, 1, then 0, and that
        // third call goes below zero and ends the countdown.
        TxtTime.text = TimeHelper.GetRemainTimeStr3(remainTime);
        remainTime--;
        if (remainTime < 0)
        {
            ClientHelper.SendRequest(this, GameRequestType.QuerySmithy);
            TimerManager.RemoveTask(OnRefresh);
            if (RedPointNotify != null)
            {
                RedPointNotify.Invoke();
            }
        }
    }

    public void SetData(SystemQueueConfig queueData)
    {
        Reset();
        if (queueData == null)
        {
            return;
        }
        queueConfig = queueData;
        // Config data marks a slot not yet built, and the shown tech name comes from the config.
        Status = -1;
        queueIndex = queueData.Order;
        NGUITools.SetActive(LockObj, true);
        TxtRequireLevel.text = queueData.TechName;
    }

    private void OnItemClick(GameObject go)
    {
        if (IsClicked)
        {
            return;
        }
        // The owner must set the Action for each state it uses before clicks arrive.
        _clickTime = 0;
        IsClicked = true;
        switch (Status)
        {
            //未建造
            case -1:
                UnlockAction.Invoke(queueConfig);
                break;
            //未开始
            case 0:
                IdleAction.Invoke(queueIndex);
                break;
            //正在进行
            case 1:
                WorkingAction.Invoke(queueIndex,queueData);
                break;
            //已完成
            case 2:
                RewardAction.Invoke(queueIndex);
                break;
            default:
                break;
        }
    }

    private void Reset()
    {
        // Clears reward, timing and data fields and hides all four views. The countdown task is
        // removed in OnDisable or when it ends.
        _hasReward = false;
        remainTime = 0;
        totalTime = 1;
        queueData = null;
        queueConfig = null;
        TxtTime.text = string.Empty;
        NGUITools.SetActive(IdleObj, false);
        NGUITools.SetActive(WorkingObj, false); 
        NGUITools.SetActive(LockObj,false);
        NGUITools.SetActive(CompleteObj,false);
    }

	//@ 是否有物品奖励待领取
	public bool HasReward {
		get {
			return _hasReward;
		}
	}
}
