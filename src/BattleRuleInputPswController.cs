/*
 * Runs one tile of an ordered drag sequence. Each instance holds a tagNumber, and a drag on it
 * succeeds only when the shared RuleCorrectCount equals that number. A wrong drag clears the
 * shared progress and raises RuleErrorCount; every instance sees that change in DoPerFrame, plays
 * Lose and can be dragged again.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class BattleRuleInputPswController : MonoBehaviour,IObserver<BattleEvent>
{
    public int tagNumber = 0;

    public int totalCount;

    public int lastErrorCount = 0;

    private bool hasClicked;

    private bool hasProcess;

    private int curTurn;

    private AnimatorEx animator;


    void Awake()
    {
        animator = GetComponentInChildren<AnimatorEx>();
    }

    public void DoPerFrame()
    {
        // 是否有错误
        if (lastErrorCount != BattleCache.GetInstance().RuleErrorCount)
        {
            animator.Play("Lose");
            hasProcess = false;
            hasClicked = false;
            lastErrorCount = BattleCache.GetInstance().RuleErrorCount;
        }

        // 开始处理
        if (!hasProcess && hasClicked)
        {
            // 判断是否匹配成功
            if (BattleCache.GetInstance().RuleCorrectCount == tagNumber)
            {
                // Advancing the shared count lets only the tile with the next tagNumber match, so
                // tiles tagged 0, 1, 2 must be dragged in that order.
                BattleCache.GetInstance().RuleCorrectCount++;
                animator.Play("Attack01");
                hasProcess = true;
            }
            else
            {
                BattleCache.GetInstance().RuleCorrectCount = 0;
                BattleCache.GetInstance().RuleErrorCount++;
                if (BattleCache.GetInstance().RuleErrorCount > totalCount)
                {
                    // The error count wraps to 0 once it passes totalCount.
                    BattleCache.GetInstance().RuleErrorCount = 0;
                }
            }
        }
    }

    public bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
    {
        if (evet.eventName == BattleEventEnum.DRAG)
        {
            // args[2] is compared with this object's name, so drags on other objects leave the
            // click flag unset.
            if ((string)evet.args[2] != this.name)
            {
                return true;
            }
            hasClicked = true;
        }
        return true;
    }
}
