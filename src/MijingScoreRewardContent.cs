/*
 * Shows a source's score rewards for one difficulty. RenewSourceData filters the rewards, sorts
 * them by score, binds them to score boxes spread along a progress bar and hides the boxes it
 * doesn't need. RenewData must come after it, because it reads the box and reward lists that call
 * sets: it fills the bar, opens each box whose score is reached and gathers the rewards of all
 * reached tiers into icons. Icons are pooled in list_rewardItem and reused across calls, and the
 * background height grows with the number of icon rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Core;
using Destiny;
using Destiny.Game;
using Destiny.Framework;
using System.Linq;

public class MijingScoreRewardContent : EffectAnimator
{
    public UILabel TitleLabel;                //标题
    public UILabel DescriptionLabel;      //描述
    public UILabel MyScoreLabel;

    public UIProgressBar ScoreBar;       //积分进度条
    public List<ScoreBox> BoxList;                   //积分达成领取进度列表
    /// <summary>
    /// Width over which boxes are spread: box i of n sits at x = (i+1)*BarWidth/n, so with 620 and
    /// 4 boxes they land at 155, 310, 465 and 620.
    /// </summary>
    public int BarWidth = 620;

    public UISprite BGBord;               //背景

    public UILabel NoRewardLabel;
    public Transform ItemRoot;           //通关奖励ROOT

    public MiJingSource mjSource;

    public int Score = 0;

    #region LocalCache

    /// <summary>
    /// The BoxList entries bound to rewards by the last RenewSourceData call, in the same ascending
    /// score order as RewardList.
    /// </summary>
    List<ScoreBox> usingBoxList = new List<ScoreBox>();
    List<ItemIcon> list_rewardItem = new List<ItemIcon>();
    /// <summary>
    /// Rewards gathered for the current score; RenewData clears and refills both lists before
    /// ShowItemList reads them.
    /// </summary>
    List<Item> anm_itemList = new List<Item>();
    List<GameValue> anm_valueList = new List<GameValue>();
    List<MiJingReward> RewardList = new List<MiJingReward>();

    #endregion LocalCache

    #region Method

    public void RenewSourceData(MiJingSource source, int difficulty)
    {
        mjSource = source;
        if (TitleLabel != null)
        {
            TitleLabel.text = source.Name;
        }
        if (DescriptionLabel != null)
        {
            DescriptionLabel.text = source.Description;
        }
        // The ascending score order lets GetProgressValue and GetRewardItemList stop at the first
        // tier the score has not reached.
        RewardList = source.RewardList.Where(d => d.DifficultLevel == difficulty).OrderBy(d => d.Score).ToList();

        usingBoxList = new List<ScoreBox>();
        //add the source data by the bar
        int i = 0;
        int length = RewardList.Count;
        // With 5 rewards but 3 boxes only the three lowest tiers are shown, at x = 206.7, 413.3
        // and 620.
        int boxLength = Mathf.Min(length, BoxList.Count);

        for (; i < length; i++)
        {
            if (i >= BoxList.Count) break;

            MiJingReward reward = RewardList[i];
            ScoreBox box = BoxList[i];
            usingBoxList.Add(box);

            NGUITools.SetActive(box.gameObject, true);
            box.SetData(reward);

            // The (i+1) keeps the first box off the bar's start and puts the last one at BarWidth;
            // the 1f forces float division.
            float x = (i + 1) * 1f * BarWidth / boxLength;
            box.transform.localPosition = new Vector3(x, 1, 1);
        }

        // Continues from where the first loop stopped and hides every box left without a reward.
        for (; i < BoxList.Count; i++)
        {
            NGUITools.SetActive(BoxList[i].gameObject, false);
        }
    }


    public void RenewData(int score, List<MiJingQuest> questList)
    {
        if (MyScoreLabel != null)
        {
            MyScoreLabel.text = score.ToString(); 
        }

        float value = GetProgressValue(RewardList, score, BarWidth);
        ScoreBar.value = value;

        int i = 0, length = usingBoxList.Count;
        for (; i < length; i++)
        {
            ScoreBox box = usingBoxList[i];
            // A score equal to the box's threshold counts as reached.
            if (box.Score <= score)
                box.Open();
            else
                box.Close();
        }

        //to for the itemList
        anm_itemList.Clear();
        anm_valueList.Clear();
        GetRewardItemList(mjSource, score, anm_itemList, anm_valueList);
        ShowItemList();
    }

    /// <summary>
    /// Each box owns an equal 1/n share of the bar, whatever the score gaps. Reached boxes add
    /// their full share, and the first unreached box adds a linear part of its segment. With
    /// thresholds 100, 300, 600 and score 400 the result is 1/3 + 1/3 + (100/300)/3 ≈ 0.78. With no
    /// boxes the loop never runs and 0 is returned.
    /// </summary>
    private float GetProgressValue(List<MiJingReward> rewardList, int score, int width)
    {
        int index = 0, mLength = usingBoxList.Count;
        float value = 0;
        float perBar = 1f / mLength;
        for (; index < mLength; index++)
        {
            int barValue = usingBoxList[index].Score;
            if (score >= barValue) value += perBar;
            else
            {
                int beforeBarValue = index == 0 ? 0 : usingBoxList[index - 1].Score;
                int childScore = score - beforeBarValue;
                int parentScore = barValue - beforeBarValue;
                value += childScore * perBar / parentScore;

                break;
            }
        }
        return value;
    }

    /// <summary>
    /// Adds the rewards of each tier up to the first one above the score into the two lists through
    /// the item and game value helpers.
    /// </summary>
    private void GetRewardItemList(MiJingSource source, int score, List<Item> itemList, List<GameValue> valueList)
    {
        for (int index = 0, mLength = RewardList.Count; index < mLength; index++)
        {
            MiJingReward reward = RewardList[index];
            if (reward.Score > score) break;

            ItemHelper.AddItemList(itemList, ItemHelper.ToItemList(reward.RewardList));
            GameValueHelper.Combine(valueList, GameValueHelper.ToGameValueList(reward.RewardList));
        }
    }

    private void ShowItemList()
    {
        // Game values are ordered by their numeric Type and shown before items.
        anm_valueList = anm_valueList.OrderBy(v => (int)v.Type - 2).ToList();

        // A shared slot counter: game values fill the first icon slots and items continue after
        // them.
        int index = 0;

        var gvIndex = 0;
        var iIndex = 0;

        var gvLength = anm_valueList.Count;
        var itemLength = anm_itemList.Count;

        //to loop the element
        while (gvIndex < gvLength)
        {
            GameValue gv = anm_valueList[gvIndex];
            ItemIcon icon = _getItemCpn(index);
            icon.SetGameValue(gv);

            NGUITools.SetActive(icon.gameObject, true);

            gvIndex++;
            index++;
        }

        while (iIndex < itemLength)
        {
            Item item = anm_itemList[iIndex];
            ItemIcon icon = _getItemCpn(index);
            icon.SetItemData(item);

            NGUITools.SetActive(icon.gameObject, true);

            iIndex++;
            index++;
        }

        int iLength = list_rewardItem.Count;

        // Hides pooled icons left over from an earlier, longer reward list.
        for (; index < iLength; index++)
        {
            ItemIcon icon = list_rewardItem[index];
            NGUITools.SetActive(icon.gameObject, false);
        }

        UnityHelper.RepositionUITable(ItemRoot.gameObject);

        var itemRewardLength = anm_itemList.Count + anm_valueList.Count;

        // With no rewards the no-reward label is shown by scaling it to one and the background
        // shrinks to 460; otherwise the label is hidden by scale zero.
        if (itemRewardLength == 0)
        {
            NoRewardLabel.transform.localScale = Vector3.one;
            BGBord.height = 460;
        }
        else
        {
            // Rows of five icons: 1–5 icons give 1 row (480), 6–10 give 2 rows (580), and each
            // further row adds 110, so 12 icons give 3 rows and a height of 690.
            int rowc = (anm_itemList.Count + anm_valueList.Count - 1) / 5 + 1;
            int bordHeight = 480;
            switch (rowc)
            {
                case 1:
                    bordHeight = 480;
                    break;
                case 2:
                    bordHeight = 580;
                    break;
                default:
                    bordHeight = 580 + (rowc - 2) * 110;
                    break;
            }
            BGBord.height = bordHeight;
            NoRewardLabel.transform.localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Gets the icon for a slot from list_rewardItem through UnityHelper. When a new one is needed,
    /// the lambda builds it under ItemRoot at 0.8 scale, with the count and tip turned on.
    /// </summary>
    private ItemIcon _getItemCpn(int index)
    {
        ItemIcon icon = UnityHelper.GetOrCreateNewComponent<ItemIcon>(list_rewardItem, index, () =>
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/ItemIcon");
            go.transform.parent = ItemRoot;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one * 0.8f;

            ItemIcon cpn = go.GetComponent<ItemIcon>();
            cpn.NeedNum = true;
            cpn.ShowTip = true;

            return cpn;
        });

        return icon;
    }

    #endregion Method

    #region Test

    /// <summary>
    /// Runs the full sequence from the inspector context menu, using a fixed source, difficulty 0
    /// and the inspector's Score.
    /// </summary>
    [ContextMenu("Test")]
    public void Test()
    {
        MiJingSource source = SourceCache<MiJingSource>.GetSource(11);
        RenewSourceData(source, 0);
        RenewData(Score, new List<MiJingQuest>());
    }

    #endregion Test
}
