/*
 * Fills a fixed set of daily reward slots from the cached sign reward list each time the tab is
 * enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;
using System;

public class SignListTab : MonoBehaviour
{
    public List<DailyRewardItem> listRewardItem;

    public SignListTab()
    {
    }

    private void OnEnable()
    {
        RefreshDisplay();
    }

    public void RefreshDisplay()
    {
        List<DailySignReward> rewardList = LocalCache.Gamer.SignRewardList;
        int count = rewardList.Count;
        for (int i = 0; i < count; i++)
        {
            // Rewards beyond the number of slots are skipped, and slots beyond the reward count
            // keep their old data.
            if (i < listRewardItem.Count)
            {
                listRewardItem[i].SetData(rewardList[i]);
            }
        }
    }
}
