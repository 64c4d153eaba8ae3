/*
 * Fills the arena reward description panel with one RankRewardItem per reward source, placing
 * normal arena ranks in one table and king ranks in another, then lays out the tables. Start runs
 * the load once, and items come from a shared cache through _getRankRewardItem. The outer table is
 * repositioned a frame after the inner ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny;
using Destiny.Core;
using Destiny.Game;
using System;
using System.Linq;

public class RankDescContent : MonoBehaviour
{
    public UILabel DescText;
    public Transform ListParentOuter;

    /// <summary>
    ///  普通的玩家获取的东西，根据档次不一样
    /// </summary>
    public Transform NormalListOuter;
    /// <summary>
    /// 王者段位玩家获得的奖励
    /// </summary>
    public Transform KingListOuter;

    /// <summary>
    /// Cache of reward items, indexed across both tables together.
    /// </summary>
    private List<RankRewardItem> list_cache_rewardItem = new List<RankRewardItem>();

    void Start()
    {
        firstLoad();
    }

    public void RefreshDisplay(LadderType type)
    {

    }

    private void firstLoad()
    {
        //从sourcecache读取排行榜的奖励
        List<RewardSource> rankList = Destiny.Framework.SourceCache<RewardSource>.GetSourceList().ToList();
        //创建普通的玩家到的奖励
        List<RewardSource> normalList = rankList.FindAll(t => t.Type == RewardType.ArenaRank);
        // The index keeps counting through both loops, so cache slots never overlap: with 3 normal
        // rewards those use slots 0 to 2 and king rewards start at slot 3.
        int index = 0;
        for (int i = 0; i < normalList.Count; i++)
        {
            RankRewardItem rewardItem = _getRankRewardItem(index, NormalListOuter);
            rewardItem.SetData(normalList.Get(i));
            index++;
        }

        UnityHelper.RepositionUITable(NormalListOuter.gameObject);

        List<RewardSource> kingList = rankList.FindAll(t => t.Type == RewardType.ArenaKingsRank);
        for (int i = 0; i < kingList.Count; i++)
        {
            RankRewardItem rewardItem = _getRankRewardItem(index, KingListOuter);
            rewardItem.SetData(kingList.Get(i));
            index++;
        }
        UnityHelper.RepositionUITable(KingListOuter.gameObject);
        // The outer layout is deferred to the coroutine so it runs after both inner tables have
        // been repositioned.
        StartCoroutine(yieldToReposition());
    }

    private IEnumerator yieldToReposition()
    {
        // Yielding 0 resumes on the next frame, giving the inner tables a frame to settle before
        // the outer table is laid out.
        yield return 0;
        UnityHelper.RepositionUITable(ListParentOuter.gameObject);
    }


    private RankRewardItem _getRankRewardItem(int index, Transform tParent)
    {
        RankRewardItem rewardItem = UnityHelper.GetOrCreateNewComponent<RankRewardItem>(
           list_cache_rewardItem, index,
          () =>
          {
              // Parent, position and scale are set only inside this factory, so an item returned
              // from the cache keeps the parent it was created under.
              GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Rank/RankRewardItem", 0f, 0f, 0f);
              go.transform.parent = tParent;
              go.transform.localPosition = Vector3.zero;
              go.transform.localScale = Vector3.one;
              return go.GetComponent<RankRewardItem>();
          });

        return rewardItem;
    }
}
