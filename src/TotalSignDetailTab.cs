/*
 * Lists this month's total-sign rewards each time the tab is enabled, reusing rows kept in
 * list_cache_items.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public class TotalSignDetailTab : MonoBehaviour
{
    public Transform ItemOuter;

    public TotalSignDetailTab()
    {
    }

    private void OnEnable()
    {
        RefreshDisplay();
    }

    private List<TotalSignRewardItem> list_cache_items = new List<TotalSignRewardItem>();

    public void RefreshDisplay()
    {
        var nowDate = TimeHelper.Now;
        var month = nowDate.Month;
        var monsterSources = SourceCache<RewardSource>.GetSourceList().ToList();
        // Keeps TotalSign rewards for the current month that have a SourceVersion of zero or more.
        // The second OrderBy becomes the primary key and, being stable, keeps CompareValue order
        // within each group. Rewards not yet taken therefore come first, in ascending
        // CompareValue.
        var monsters = monsterSources.Where((t) => { return t.SourceVersion >= 0 && t.RelatedValue == month && t.Type == RewardType.TotalSign; })
            .OrderBy((t) => { return t.CompareValue; })
            .OrderBy((t) => { return RewardHelper.IsRewardGetted(t.RewardID); })
            .ToList();

        for (int i = 0; i < monsters.Count; i++)
        {
            var _ui_item = _getRewardItem(i);
            _ui_item.SetData(monsters[i], i);
        }

        UnityHelper.RepositionUITable(ItemOuter.gameObject);
    }

    private TotalSignRewardItem _getRewardItem(int index)
    {
        // Rows are looked up by index in list_cache_items and placed under ItemOuter from the
        // prefab path.
        return UnityHelper.CreateComponent(list_cache_items, index, "UI/Components/Sign/TotalSignRewardItem", ItemOuter);
    }
}
