/*
 * Animates the battle reward counters. Each frame, Update compares the item and gold totals in
 * BattleCache with the last amounts it saw. When one grows, it counts that label up toward the new
 * value through ChangeAmount. A gold increase plays BoxToGold. GodToBox plays back one second
 * after gold stops counting, or at the next item increase. isShowBox records which of the two
 * played last, so each plays once per switch.
 */
using UnityEngine;

public class RewardAmountUI : MonoBehaviour
{

    int curItemAmount; // 当前奖励数量
    float curItemStep;
    float itemTotal;
    float itemStep;
    const float time = 1f;
    const float waitTime = 0.1f;
    float curItemTime;


    float curGoldStep;
    float goldTotal;
    float goldStep;
    int curGoldAmount;
    const float changeTime = 1f;
    float curGoldTime;
    public UILabel LabelGold;
    public UILabel LabelItemlNum;

    bool changeItemAmount;
    bool changeGoldAmount;

    public Animator animator;
    bool isShowBox;
    float curShowTime;
    // Use this for initialization
    void Start()
    {
        curItemAmount = 0;
        LabelItemlNum.text = "x0";

        LabelGold.text = "0";

        isShowBox = true;
        changeItemAmount = false;
        changeGoldAmount = false;
    }


    // Update is called once per frame
    void Update()
    {

        // 数量增加
        if (Destiny.Game.BattleCache.GetInstance().RewardAmount > curItemAmount)
        {
            if (!isShowBox)
            {
                animator.Play("GodToBox",0,0);
                isShowBox = true;
            }
            itemStep = Destiny.Game.BattleCache.GetInstance().RewardAmount - Mathf.FloorToInt(itemTotal);
            curItemAmount = Destiny.Game.BattleCache.GetInstance().RewardAmount;
            // An increase of one or less is written straight to the label. A larger one counts up,
            // starting after a one-frame wait because curItemTime is set to the frame time.
            // itemTotal keeps the fractional count, so e.g. going from 3 to 8 gives a step of 5.
            if (itemStep <= 1)
            {
                itemStep = 0;
                itemTotal = curItemAmount;
                changeItemAmount = false;
                LabelItemlNum.text ="x"+ curItemAmount;
            }
            else
            {
                curItemStep = itemStep;
                curItemTime = Time.deltaTime;
            }
        }

        if (curItemTime > 0 || changeItemAmount)
        {
            string str = ChangeAmount(ref curItemTime, ref changeItemAmount, ref curItemStep, ref itemTotal, curItemAmount, itemStep);
            if (str != string.Empty)
            {
                LabelItemlNum.text = "x" + str;
            }

        }



        if (Destiny.Game.BattleCache.GetInstance().GoldAmount > curGoldAmount)
        {
            if (isShowBox)
            {
                animator.Play("BoxToGold", 0, 0);
                isShowBox = false;
            }
            curShowTime = 1f;
            goldStep = Destiny.Game.BattleCache.GetInstance().GoldAmount - Mathf.FloorToInt(goldTotal);
            curGoldStep = goldStep;

            curGoldAmount = Destiny.Game.BattleCache.GetInstance().GoldAmount;

            // Gold waits waitTime, 0.1 seconds, before counting; curShowTime is reset to one
            // second each time gold grows.
            curGoldTime = waitTime;

        }

        if (curGoldTime > 0 || changeGoldAmount)
        {
            string str = ChangeAmount(ref curGoldTime, ref changeGoldAmount, ref curGoldStep, ref goldTotal, curGoldAmount, goldStep);
            if (str != string.Empty)
            {
                LabelGold.text = str;
            }
        }
        else
        {
            // The one-second countdown back to GodToBox runs only once gold has stopped counting.
            if (!isShowBox)
            {
                curShowTime -= Time.deltaTime;
                if (curShowTime <= 0)
                {
                    animator.Play("GodToBox", 0, 0);
                    isShowBox = true;
                }
            }
        }

    }

    /// <summary>
    /// Counts total up toward destAmount. Once curTime runs out, changeAmount turns on, and each
    /// frame adds curStep times twice the frame time, so any step finishes in about half a second.
    /// E.g. a gold step of 100 at 60 frames per second adds about 3.33 per frame. The last frame
    /// snaps to destAmount. An empty string means the label should not change this frame.
    /// </summary>
    string ChangeAmount(ref float curTime, ref bool changeAmount, ref float amountStep, ref float total, int destAmount, float curStep)
    {
        if (curTime > 0)
        {
            curTime = curTime - Time.deltaTime;
            if (curTime <= 0)
            {
                changeAmount = true;
            }
        }

        if (changeAmount)
        {
            if (amountStep > 0)
            {
                float tempAmount = curStep * Time.deltaTime * 2f;
                total += tempAmount;
                amountStep -= tempAmount;
                if (amountStep <= 0)
                {
                    amountStep = 0;
                    total = destAmount;
                    changeAmount = false;
                    return destAmount.ToString();
                }
                else
                {
                    return Mathf.FloorToInt(total).ToString();
                }
            }
        }
        return string.Empty;        
    }
}
