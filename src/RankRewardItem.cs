/*
 * Fills one reward row from a RewardSource, showing the rank-range name, one coin entry per reward
 * value, and one chest entry with the item count when there are items. Entries are reused by index
 * from list_cache_coinItem and created under RewardOuter when missing. Entries left over from an
 * earlier, longer fill are hidden before the table is repositioned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using Destiny.Framework;
using UnityEngine;


//奖励展示Item
public class RankRewardItem : MonoBehaviour, IDataFill
{
    public UILabel RankTxt;    //排名区间文本
    public Transform RewardOuter; //奖励外层
    private List<RankRewardCoinItem> list_cache_coinItem = new List<RankRewardCoinItem>();

    public void SetData(object obj)
    {
        RewardSource src = obj as RewardSource;
        // Any other input type leaves the row showing its previous contents.
        if (src == null)
            return;

        RankTxt.text = src.Name;

        int maxChildCount = 0;
        for (int i = 0; i < src.RewardValueList.Count; i++)
        {
            RankRewardCoinItem ctr = _getRankCoinItem(maxChildCount);
            ctr.SetData(src.RewardValueList.Get(i));
            maxChildCount++;
        }

        if (src.RewardItemList.Count > 0)
        {
            RankRewardCoinItem ctr = _getRankCoinItem(maxChildCount);
            ctr.SetData(src.RewardItemList.Count);
            maxChildCount++;
        }

        // Example: an earlier fill used 4 entries and this one uses 2 values plus a chest, so
        // maxChildCount is 3 and only entry 3 is hidden.
        for (int i = maxChildCount; i < list_cache_coinItem.Count; i++)
        {
            list_cache_coinItem[i].gameObject.SetActive(false);
        }

        UnityHelper.RepositionUITable(RewardOuter.gameObject);
    }


    private RankRewardCoinItem _getRankCoinItem(int index)
    {
        RankRewardCoinItem ctr = UnityHelper.GetOrCreateNewComponent<RankRewardCoinItem>(list_cache_coinItem, index, delegate 
        {
            GameObject go = AssetBundleLoader.getInstance().CreateGameObject("UI/Components/Rank/RankRewardCoinItem", 0f, 0f, 0f);
            go.transform.parent = RewardOuter;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            return go.GetComponent<RankRewardCoinItem>();
        });
        // Reactivated every time, because earlier fills may have hidden this index.
        ctr.gameObject.SetActive(true);
        return ctr;
    }

}
