/*
 * Shows one battle reward's name and count in its rarity color, and keeps the count in step with
 * BattleCache.RewardItems[index] by checking it each frame.
 */
using Destiny.Game;
using UnityEngine;

public class BattleRewardUIItem : MonoBehaviour
{
    public UILabel LabelName;
    public UILabel LabelAmount;

    private int index;
    private int amount;
	public void Init(string itemName,int itemAmount,int pIndex, int colorType)
    {
        if (colorType == 0)
        {
            // colorType 0 is treated as 1, so both map to rarity color index 0.
            colorType = 1;
        }
        Color c = UIHelper.GetRarityColor(colorType-1);
        LabelName.color = c;
        LabelAmount.color = c;

        this.LabelName.text = itemName;
        this.amount = itemAmount;
        this.index = pIndex;
        this.LabelAmount.text = "x" + itemAmount.ToString();
    }

    void Update()
	{
        if (amount != BattleCache.GetInstance().RewardItems[index].Number)
        {
            amount = BattleCache.GetInstance().RewardItems[index].Number;
            LabelAmount.text = "x" + amount.ToString();
        }
    }
}
