/*
 * Watches the battle's SpecialRuleCount until it reaches 100. It then increments RuleCorrectCount
 * once and stops checking for the rest of this component's life.
 */
using UnityEngine;
using Destiny.Game;

public class ValuePropertyUIController : MonoBehaviour
{
    /// <summary>
    /// 当前显示值
    /// </summary>
    private int curValue;
    private int maxValue;
    private bool needAddValue;

    void Start()
    {
        maxValue = 100;
        needAddValue = true;
    }

    void Update()
    {
        if (!needAddValue)
        {
            return;
        }

        if (curValue != BattleCache.GetInstance().SpecialRuleCount)
        {
            curValue = BattleCache.GetInstance().SpecialRuleCount;
            if (curValue >= maxValue)
            {
                needAddValue = false;
                BattleCache.GetInstance().RuleCorrectCount ++;
                curValue = maxValue;
            }
        }
    }
}
