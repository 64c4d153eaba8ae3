/*
 * Represents a score reward chest. SetData stores the reward and its score threshold. Open and
 * Close swap the sprite name suffix and the tint and track the state. Pressing the chest shows a
 * tip listing the rewards, and releasing hides it.
 */
using System;
using System.Text;
using Destiny.Game;
using UnityEngine;

public class ScoreBox : MonoBehaviour
{
    public UISprite BoxSprite;
    public UILabel ScoreLabel;
    public int Score;
    public MiJingReward Reward;
    public float Ratio;

    private bool _IsOpen;
    public bool IsOpen { get { return _IsOpen; } }

    void Awake()
    {
        UIEventListener.Get(BoxSprite.gameObject).onPress = OnRewardPress;
    }

    //接收到奖励数据，进行显示
    public void SetData(MiJingReward reward)
    {
        this.Reward = reward;
        Score = reward.Score;
        ScoreLabel.text = reward.Score.ToString();
    }

    public void Open()
    {
        // Only the suffix changes, e.g. a name ending "_off" becomes "_on"; a name without "_off"
        // stays as it is.
        var str = BoxSprite.spriteName;
        var newStr = str.Replace("_off", "_on");
        BoxSprite.spriteName = newStr;
        BoxSprite.color = new Color(1, 1, 1f);
        _IsOpen = true;
    }

    public void Close()
    {
        var str = BoxSprite.spriteName;
        var newStr = str.Replace("_on", "_off");
        BoxSprite.spriteName = newStr;
        // Close reverses the sprite name and tints the box grey at about 58% brightness.
        BoxSprite.color = new Color(.5804f, .5804f, .5804f);
        _IsOpen = false;
    }

    //按下宝箱，显示奖励信息
    private void OnRewardPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            // The title is built from the stored Score, so SetData must have run first.
            string title = string.Format("["+TranslationHelper.Translate("Msg_XYDD")+" {0} "+TranslationHelper.Translate("Msg_F")+"", Score);
            var info = GetRewardStr(Reward);
            Tip.ShowNormalTip(title, info, go, TipPosition.LeftTop,new RectOffset(0,0,0,60), false);
        }
        else
        {
            Tip.Hide();
        }
    }

    private string GetRewardStr(MiJingReward reward)
    {
        // The reward list is read twice: game values come first as translated type name, "x" and
        // value, then items wrapped in their rank colour markup as name x count. Every line ends
        // with a newline, including the last one.
        var gvs = GameValueHelper.ToGameValueList(reward.RewardList);
        var items = ItemHelper.ToItemList(reward.RewardList);
        var sb = new StringBuilder();
        int i = 0, iMax = gvs.Count;

        for (; i < iMax; i++)
        {
            var value = gvs[i];
            sb.Append(TranslationHelper.Translate(value.Type.EnumToString())).Append("x").Append(value.Value).Append("\n");
        }
        int j = 0, jMax = items.Count;
        for (; j < jMax; j++)
        {
            var item = items[j];
            var color = UIHelper.GetRankTextColor(item.Data.Rarity);
            sb.Append(string.Format("[{0}]{1}[-]x{2}", color, item.Data.Name, item.Number)).Append("\n");
        }

        return sb.ToString();
    }

}
