/*
 * Lists the treasure maps from TreasuremapCache as DigListItem rows, and when a row raises its
 * quest action, opens a lazily created DigRewardListContent for that item. Rows are built only
 * when RenewData runs with no rows yet; later calls only refresh the rows that already exist.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;
using UnityEngine;

public class DigListContent : MonoBehaviour
{
    public Transform transOuter;

    private List<DigListItem> listDigItems = new List<DigListItem>();

    public void RenewData()
    {
        if (listDigItems.Count == 0)
        {
            var listMaps = TreasuremapCache.Instance.ListTreasuremaps;
            UnityHelper.ReShow(listDigItems, listMaps, _getItem);
            UnityHelper.RepositionUITable(transOuter.gameObject);
        }

        listDigItems.ForEach(t => { t.RenewData(); });
    }

    private void OnDigItemQuestHandler(ItemSource item)
    {
        if (item == null)
        {
            return;
        }
        // The reward panel is activated before it is filled; a null item leaves it untouched.
        UnityHelper.SetGOActive(RewardContent, true);
        RewardContent.RenewData(item);
    }

    private DigRewardListContent _rewardContent;
    public DigRewardListContent RewardContent
    {
        get
        {
            // Created once on first access, parented under this object and then reused.
            if (_rewardContent == null)
            {
                _rewardContent = UnityHelper.CreateContent<DigRewardListContent>(this, "UI/Components/Treasure/DigRewardListContent", this.transform);
            }
            return _rewardContent;
        }
    }

    private DigListItem _getItem(int index)
    {
        var digListItem = UnityHelper.CreateComponent<DigListItem>(listDigItems, index, "UI/Components/Treasure/DigListItem", transOuter);
        digListItem.OnQuestActoin = OnDigItemQuestHandler;
        return digListItem;
    }
}
