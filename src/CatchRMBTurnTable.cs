/*
 * Splits a number into five decimal digits, most significant first, and hands one digit to each
 * reel item. It raises OnTurnFinished once five reel stops have been reported. Start wires each
 * reel's callback, and RenewData resets the stop count before spinning.
 */
using System;
using System.Collections.Generic;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using UnityEngine;

public class CatchRMBTurnTable : MonoBehaviour
{
    public List<CatchMoneyTurnItem> listTurnItem;

    public Action OnTurnFinished;

    private RMBBuyRMBStep mStep;
    private int mReward;

    private int finishTurnNum;
    
    void Start()
    {
        listTurnItem.ForEach(t => t.OnTurnFinished = onItemTurnFinsihed);
    }

    /// <summary>
    /// 显示模型的数量&位数，以及各个物品的显示(位数不变)
    /// </summary>
    public void InitData(RMBBuyRMBStep step)
    {
        mStep = step;
        int rewardDis = step.RewardDisplay;
        // For RewardDisplay 12345 the reels get 1, 2, 3, 4 and 5. For 123456 the first reel gets
        // 12, since nothing caps the leading part.
        listTurnItem.Get(0).InitData(rewardDis / 10000);
        listTurnItem.Get(1).InitData((rewardDis % 10000) / 1000);
        listTurnItem.Get(2).InitData((rewardDis % 1000) / 100);
        listTurnItem.Get(3).InitData((rewardDis % 100) / 10);
        listTurnItem.Get(4).InitData((rewardDis % 10) / 1);
    }

    public void RenewData(int reward)
    {
        finishTurnNum = 0;

        mReward = reward;

        listTurnItem.Get(0).RenewData(reward / 10000);
        listTurnItem.Get(1).RenewData((reward % 10000) / 1000);
        listTurnItem.Get(2).RenewData((reward % 1000) / 100);
        listTurnItem.Get(3).RenewData((reward % 100) / 10);
        listTurnItem.Get(4).RenewData((reward % 10) / 1);
    }
	
    /// <summary>
    /// The index argument is not used. The event fires when the count reaches 5 and again on any
    /// later report before RenewData resets the count.
    /// </summary>
    private void onItemTurnFinsihed(int index)
    {
        finishTurnNum ++;
        if (finishTurnNum >= 5 && OnTurnFinished != null)
        {
            OnTurnFinished();
        }
    }
}
