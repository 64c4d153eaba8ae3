/*
 * Keeps the battle's reward list and gold label in step with BattleCache by polling each frame.
 * Only entries past rewardCount become new reward items, so each item is built once. The gold text
 * is only rewritten when the amount changes.
 */
using System;
using Destiny.Game;
using UnityEngine;

public class BattleRewardBoardUI : MonoBehaviour
{
    public UITable RewardContainer;

    public UILabel LableGold;

    public Transform RewardBottom;

    private int gold;

    private int rewardCount;

    private void Start()
    {
        LableGold.text = "0";
    }

    private void Update()
    {
        if (BattleCache.GetInstance().RewardItems == null)
        {
            return;
        }

        if (rewardCount < BattleCache.GetInstance().RewardItems.Count)
        {
            // RewardBottom is moved out of the container while items are added and put back
            // afterwards, before Reposition lays out the container.
            RewardBottom.parent = this.transform;
            while (rewardCount < BattleCache.GetInstance().RewardItems.Count)
            {
                Transform parent = RewardContainer.transform;
                Transform bItem = BattleUIFactory.CreateBattleUI(BattleUIEnum.UIRewardInfo, Vector3.zero, string.Empty, 0, 0, null, parent);
                BattleRewardUIItem item = bItem.GetComponent<BattleRewardUIItem>();
                Item itemData = BattleCache.GetInstance().RewardItems[rewardCount];
                item.Init(itemData.Data.Name, itemData.Number, rewardCount, (int) itemData.Data.Rarity);
                rewardCount++;
            }

            RewardBottom.parent = RewardContainer.transform;
            RewardContainer.Reposition();
        }

        if (gold != BattleCache.GetInstance().GoldAmount)
        {
            gold = BattleCache.GetInstance().GoldAmount;
            LableGold.text = gold.ToString();
        }
    }
}
