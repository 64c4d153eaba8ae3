/*
 * Shows the player's wanted history in a grid, grouped by refresh tick. RenewData only sends the
 * history query; when the matching log event arrives, the observer rebuilds the list from the
 * local gamer's data and pushes it into the grid.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Game;

public class WantedEnemyListContent : EffectAnimator
{
    /// <summary>
    /// 悬赏目标列表
    /// </summary>
    public LoopGrid gridItemOuter;
    public UIScrollView itemScroller;

    List<WantedEnemyListItem> listCacheItem = new List<WantedEnemyListItem>();
    protected override void OnEnable()
    {
        base.OnEnable();
        // This binding is paired with the Unbind in OnDisable, so the list is bound only while it
        // is enabled.
        ClientNotifier.GetInstance().Bind(this);

        UnityHelper.RepositionUITable(gridItemOuter.gameObject);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ClientNotifier.GetInstance().Unbind(this);
    }

    public void RenewData()
    {
        ClientHelper.SendRequest(this, GameRequestType.QueryWantedHistoryList);
    }
    /// <summary>
    /// 刷新列表
    /// </summary>
    void refreshList()
    {
        List<WantedHistoryNPC_UI> list = WantedHelper.ToNPCUIList(LocalCache.Gamer.WantedNPCList);
        gridItemOuter.UpdateListItem(list, null);
    }

    [Observer(GameLogType.WantedQueryHistoryList)]
    public void OnWantedNPCHistoryRenew(GameEvent evt)
    {
        refreshList();
    }

    WantedEnemyListItem _getItem(int index)
    {
        // Reuses or creates the cached item at this index under the grid, then resets its rotation
        // to identity.
        WantedEnemyListItem item = UnityHelper.CreateComponent(listCacheItem, index, "UI/Components/Wanted/WantedEnemyListItem", gridItemOuter.transform);
        item.transform.localRotation = Quaternion.Euler(Vector3.zero);

        return item;
    }
}
