/*
 * Drives one reward box whose state field holds 0 for closed, 1 for shining and 2 for open.
 * SetData resets the box to closed with no animation for a new reward. Shine starts a repeating
 * OnBoxTimer that plays "Jump" every two seconds. Open and Close stop that timer and swap the
 * sprite between its "_on" and "_off" names. A click passes the box's Reward to OnBoxPressAction.
 */
using UnityEngine;
using Destiny.Game;
using System;
using System.Text;

public class DailyQuestBox : MonoBehaviour
{
    public UISprite BoxSprite;
    public UILabel ScoreLabel;
    public GameObject TipTarget;
    public Animator boxAnimator;
    public int Value;
    public RewardSource Reward;
    public float Ratio;

    private bool _IsOpen;

    public bool IsOpen { get { return _IsOpen; } }

    public Action<int> OnBoxClickAction;

    public Action<RewardSource> OnBoxPressAction;

    void Start()
    {
        UIEventListener.Get(gameObject).onTooltip = OnRewardPress;
        UIEventListener.Get(gameObject).onClick = OnRewardClick;
    }

    public void SetData(RewardSource reward)
    {
        state = 0;
        if (boxAnimator != null)
        {
            boxAnimator.enabled = false;
        }
        // Any repeat left over from an earlier Shine is cancelled so a reused box stops jumping.
        CancelInvoke("OnBoxTimer");
        Reward = reward;
        // Value mirrors CompareValue, the same score written to the label.
        Value = reward.CompareValue;
        ScoreLabel.text = reward.CompareValue.ToString();
    }

    public void Open()
    {
        state = 2;
        string spriteName = BoxSprite.spriteName;
        CancelInvoke("OnBoxTimer");
        // Every "_off" in the name is replaced, so "box_off" becomes "box_on"; a name without
        // "_off" is left as it is.
        string si = spriteName.Replace("_off", "_on");
        BoxSprite.spriteName = si;
        // Pure white leaves the sprite untinted, undoing the dimming that Close applies.
        BoxSprite.color = new Color(1, 1, 1);
    }

    int state = 0; //0 close 1 shine 2 open 
    public void Shine()
    {
        state = 1;
        BoxSprite.color = new Color(1, 1, 1);
        if (boxAnimator != null)
        {
            boxAnimator.enabled = true;
        }
        // The first tick comes after 2 seconds and then every 2 seconds, until state is no longer
        // 1.
        InvokeRepeating("OnBoxTimer", 2, 2);
    }

    public void Close()
    {
        state = 0;
        string spriteName = BoxSprite.spriteName;
        CancelInvoke("OnBoxTimer");
        string si = spriteName.Replace("_on", "_off");
        BoxSprite.spriteName = si;
        BoxSprite.color = new Color(0.5804f, 0.5804f, 0.5804f);
    }

    void OnRewardPress(GameObject go, bool isPress)
    {

    }

    void OnRewardClick(GameObject go)
    {
        if (OnBoxPressAction != null)
        {
            OnBoxPressAction(Reward);
        }
    }

    string GetRewardStr(RewardSource reward)
    {
        var itemList = reward.RewardItemList;
        var valueList = reward.RewardValueList;
        var sb = new System.Text.StringBuilder();

        var valueListCount = valueList.Count;
        for (int i = 0; i < valueListCount; i++)
        {
            var value = valueList[i];
            sb.Append(TranslationHelper.Translate(UnityHelper.EnumToString(value.Type))).Append("x").Append(value.Value).Append("\n");
        }

        var itemListCount = itemList.Count;
        for (int i = 0; i < itemListCount; i++)
        {
            var item = itemList[i];
            var color = item.Data.Rarity.GetRankTextColor();
            sb.Append(string.Format("[{0}]{1}[-]x{2}", color, item.Data.Name, item.Number)).Append("\n");
        }

        return sb.ToString();
    }

    void OnBoxTimer()
    {
        // This guard makes the repeat cancel itself on the next tick if the state moved away from
        // shining.
        if (state != 1)
        {
            CancelInvoke("OnBoxTimer");
            return;
        }
        if (boxAnimator != null)
        {
            boxAnimator.enabled = true;
            boxAnimator.Play("Jump");
        }
    }
}
