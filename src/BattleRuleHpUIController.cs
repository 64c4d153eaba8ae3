/*
 * Drives a two-layer HP bar from the shared SpecialRuleCount in BattleCache. DoFrame must run
 * every frame: each change of the counter goes through AdjustHP, which moves the front slider at
 * once, while ChangeSlliderBack lets the back slider trail it after a delay. Each qualifying
 * change adds to RuleCorrectCount, and reaching maxCount ends the main story loop.
 */
using UnityEngine;
using Destiny.Framework;
using Destiny.Game;

public class BattleRuleHpUIController : MonoBehaviour
{
    public UISlider sliderFore;

    public UISlider sliderBack; 

    private float curHp=1;

    private float maxHp=10;

    private int curCount;

    private int backTurn;

    public int maxCount = 10;

    public bool isSubtractCount = true;

    void Start()
    {
        curHp = maxHp;
        // Resetting the shared counter makes the first DoFrame compare against 0, which matches
        // curCount.
        BattleCache.GetInstance().SpecialRuleCount = 0;
    }

    public void DoFrame()
    {
        if (BattleCache.GetInstance().SpecialRuleCount != curCount)
        {
            if (BattleCache.GetInstance().SpecialRuleCount < 0)
            {
                BattleCache.GetInstance().SpecialRuleCount = 0;
            }
            // The delta is old minus new, so a rising counter lowers HP: going from 0 to 2 gives
            // AdjustHP(-2), curHp goes from 10 to 8 and the front slider to 0.8.
            AdjustHP(curCount - BattleCache.GetInstance().SpecialRuleCount);
            curCount = BattleCache.GetInstance().SpecialRuleCount;
            if (BattleCache.GetInstance().RuleCorrectCount >= maxCount)
            {
                StoryManager.Instance.BreakMainStoryCircle();
            }
        }
        ChangeSlliderBack();
    }

    public void AdjustHP(int hp)
    {
        curHp = curHp + hp;
        // Only one correct count is added per call, whatever the size of hp; isSubtractCount picks
        // which sign counts.
        if (isSubtractCount)
        {
            if (hp < 0)
            {
                BattleCache.GetInstance().RuleCorrectCount += 1;
            }
        }
        else
        {
            if (hp > 0)
            {
                BattleCache.GetInstance().RuleCorrectCount += 1;
            }
        }
        if (curHp < 0)
        {
            curHp = 0;
        }
        else if (curHp > maxHp)
        {
            curHp = maxHp;
        }
        ChangeSlliderFore();
    }

    public void ChangeSlliderFore()
    {
        sliderFore.value = curHp / maxHp;
        // Restarting backTurn makes the back slider wait 31 more frames before it catches up.
        backTurn = 0;
    }

    public void ChangeSlliderBack()
    {
        if (backTurn > 30)
        {
            // Steps down 0.01 per frame until within 0.01, then snaps; if the front is ahead, the
            // back jumps straight to it.
            if (sliderBack.value - sliderFore.value > 0.01f)
            {
                sliderBack.value -= 0.01f;
            }
            else if (sliderBack.value != sliderFore.value)
            {
                sliderBack.value = sliderFore.value;
            }
        }
        else
        {
            backTurn++;
        }
    }
}
