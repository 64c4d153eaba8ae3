/*
 * A reward box for a TownDramaQuestReward. A private state of 0 (off), 1 (shining) or 2 (open) is
 * set by Close, Shine and Open. Shine enables the animator and starts a repeating OnBoxTimer that
 * plays Jump while the state stays 1. Clicking an off or open box shows a reward tip, and clicking
 * a shining box reports the reward's Number through OnBoxClickAction.
 */
using UnityEngine;
using Destiny.Game;
using System;
using System.Text;
using System.Collections.Generic;

public class QuestBox : MonoBehaviour {
    public UISprite BoxSprite;
    public UILabel ScoreLabel;
    public GameObject TipTarget;

    public Animator boxAnimator;

    public int Number;
    public TownDramaQuestReward Reward;
    public float Ratio;
    bool _IsOpen = false;
    public bool IsOpen { get { return _IsOpen; } }
    /// <summary>
    /// off, shining, open
    /// </summary>
    private int state = 0;


    public Action<int> OnBoxClickAction;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnRewardClick;
    }

    /// <summary>
    /// Resets to off, disables the animator and stops the timer, but leaves the sprite name and
    /// colour alone; those come from Open, Shine or Close.
    /// </summary>
    public void SetData(TownDramaQuestReward reward)
    {
        state = 0;
        if (boxAnimator != null)
        {
            boxAnimator.enabled = false;
        }

        this.CancelInvoke("OnBoxTimer");

        Reward = reward;
        Number = reward.Number;
        ScoreLabel.text = reward.Number + TranslationHelper.Translate("Msg_G") + TranslationHelper.Translate("Msg_RW");
    }

    public void Open() {
        state = 2;
        var bNames = this.BoxSprite.spriteName;

        this.CancelInvoke("OnBoxTimer");

        // Swaps the "_off" part of the sprite name for "_on", so "box_off" becomes "box_on"; a
        // name without "_off" stays as it is.
        string newName = bNames.Replace("_off", "_on");
        this.BoxSprite.spriteName = newName;
        this.BoxSprite.color = new Color(1,1,1);
    }

    public void Shine() {
        state = 1;
        this.BoxSprite.color = new Color(1,1,1);
        if (boxAnimator != null)
        {
            boxAnimator.enabled = true;
        }
        // The first jump comes after 2 seconds, then one follows every 2 seconds until the timer
        // is cancelled.
        this.InvokeRepeating("OnBoxTimer", 2, 2);
    }
    public void Close() {
        state = 0;
        var bNames = this.BoxSprite.spriteName;

        this.CancelInvoke("OnBoxTimer");

        string newName = bNames.Replace("_on", "_off");
        this.BoxSprite.spriteName = newName;

        // Greys the box to 148/255, about 0.58, on each colour channel.
        this.BoxSprite.color = new Color(148f / 255f, 148f / 255f, 148f / 255f);
    }

    void OnRewardPress(GameObject go,bool isPress)
    {
    }
    void OnRewardClick(GameObject go)
    {
        // Off and open boxes only show what the reward holds; just a shining box passes the
        // reward's Number to the listener.
        if (state == 0 ||
            state == 2) {
            if (this.Reward == null)
                return;
            List<Item> itemList = ItemHelper.ToItemList(this.Reward.RewardItemList);
            var valueList = GameValueHelper.ToGameValueList(this.Reward.RewardItemList);
            Tip.ShowRewardlTip(valueList, itemList, go, TipPosition.Crosswise);
        }
        else
        {
            if (OnBoxClickAction != null && Reward != null)
                OnBoxClickAction(Reward.Number);
        }
    }

    /// <summary>
    /// Lists game values first, as a translated type name followed by x and the amount, and then
    /// items wrapped in their rarity colour tag, one per line.
    /// </summary>
    private string GetRewardStr(TownDramaQuestReward reward)
    {
        List<Item> itemList = ItemHelper.ToItemList(reward.RewardItemList);
        var valueList = GameValueHelper.ToGameValueList(reward.RewardItemList);

        StringBuilder sb = new StringBuilder();
        for (int i = 0,iMax = valueList.Count; i < iMax; i++)
        {
            var value = valueList[i];
            sb.Append(TranslationHelper.Translate(value.Type.EnumToString()))
              .Append("x").Append(value.Value)
              .Append("\n");
        }

        for (int i = 0, iMax = itemList.Count; i < iMax; i++)
        {
            var item = itemList[i];
            string color = UIHelper.GetRankTextColor(item.Data.Rarity);
            sb.Append(string.Format("[{0}]{1}[-]x{2}", color, item.Data.Name, item.Number))
                .Append("\n");
        }
        return sb.ToString();
    }

    void OnBoxTimer() {
        // The timer cancels itself once the box is no longer shining, so a stale repeat cannot
        // replay the jump.
        if (state != 1) {
            this.CancelInvoke("OnBoxTimer");
            return;
        }
        if (boxAnimator != null)
        {
            boxAnimator.enabled = true;
            boxAnimator.Play("Jump");
        }
    }
}
