/*
 * Plays a stop sequence over a set of points and a house. Every point starts in Run, each rise of
 * the shared SpecialRuleCount stops the next point, and the house plays Dead once all points have
 * stopped. The first drag on this object sets RuleCorrectCount to 1.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class BattleRuleMagicController : MonoBehaviour, IObserver<BattleEvent>
{
    public GameObject[] GoPoint;

    private AnimatorEx[] animator;

    private int count;

    private bool hasClicked;

    private int curIndex;

    public GameObject GoHouse;

    private AnimatorEx animatorHouse;

    void Start()
    {
        count = GoPoint.Length;
        animator = new AnimatorEx[count];
        for (int i = 0; i < count; i++)
        {
            animator[i] = GoPoint[i].GetComponentInChildren<AnimatorEx>();
            animator[i].Play("Run");
        }
        animatorHouse = GoHouse.GetComponentInChildren<AnimatorEx>();
    }

    public void DoPerFrame()
    {
        // Advances at most one point per call, so a jump of several in the counter is worked off
        // over several frames.
        if (BattleCache.GetInstance().SpecialRuleCount > curIndex)
        {
            animator[curIndex].Play("Idle");
            curIndex++;
            if (curIndex >= count)
            {
                animatorHouse.Play("Dead");
            }
        }
    }

    public bool OnEvent(Observable<BattleEvent> notifier, BattleEvent evet)
    {
        // After the first qualifying drag, every event is ignored.
        if (hasClicked)
        {
            return true;
        }
        if (evet.eventName == BattleEventEnum.DRAG)
        {
            if ((string)evet.args[2] != this.name)
            {
                return true;
            }
        }
        else
        {
            return true;
        }
        // Only a drag on this object reaches this line and counts as the click.
        hasClicked = true;
        BattleCache.GetInstance().RuleCorrectCount = 1;
        return true;
    }
}
