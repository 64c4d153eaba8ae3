/*
 * Shows a click prompt whenever the shared SpecialRuleCount moves ahead of the last acknowledged
 * value. A click records that value as RuleCorrectCount and hides the prompt.
 */
using UnityEngine;
using Destiny.Game;
using Destiny.Framework;

public class BattleRuleUseScepterController : MonoBehaviour
{
    public UISprite clickSprite;

    private bool hasShow;

    private int curCount;

    void Start()
    {
        clickSprite.gameObject.SetActive(false);
    }

    void Update()
    {
        if (!hasShow)
        {
            if (curCount < BattleCache.GetInstance().SpecialRuleCount)
            {
                clickSprite.gameObject.SetActive(true);
                hasShow = true;
            }
        }
    }

    void OnClick()
    {
        if (curCount < BattleCache.GetInstance().SpecialRuleCount)
        {
            // Catching up to the current count means several rises before a click are acknowledged
            // by one click.
            curCount = BattleCache.GetInstance().SpecialRuleCount;
            clickSprite.gameObject.SetActive(false);
            hasShow = false;
            BattleCache.GetInstance().RuleCorrectCount = curCount;
        }
    }
}
