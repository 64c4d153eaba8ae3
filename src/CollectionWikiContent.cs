/*
 * Builds the collection wiki grid when the component starts. Every collection source entry with
 * SourceVersion 0 or higher is paired with a flag saying whether the player's cached collection
 * list holds the same CollectionID. Owned entries are moved to the front, and the grid is refilled
 * with one icon per entry. Clicking an icon passes its entry to a detail panel that is created on
 * first use and reused after that.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Destiny.Framework;

using Destiny.Game;


public class CollectionWikiContent : MonoBehaviour
{
    public UIScrollView mScroll;

    public UIGrid itemGrid;

    /// <summary>
    /// Icon pool handed to UnityHelper.ReShow and CreateComponent, which look up icons in it by
    /// index.
    /// </summary>
    private List<WikiCollectionIcon> itemList = new List<WikiCollectionIcon>();
    private WikiCollectionDetailContent _collectionDetail;

    private void Start()
    {
        this.initData();
    }

    private void initData()
    {
        // 获取用户收集数据
        List<Collection> collections = LocalCache.Gamer.CollectionList;
        // 获取所有收集数据
        List<CollectionSource> sourceList = SourceCache<CollectionSource>.GetSourceList().Where(t => t.SourceVersion >= 0).ToList();
        List<Collection_UI> mixedList = new List<Collection_UI>();
        for (int i = 0; i < sourceList.Count; i++)
        {
            CollectionSource sourceItem = sourceList.Get(i);
            if (sourceItem == null) continue;
            // This is a linear search, so the loop does sources × owned entries comparisons; a
            // null result means the player does not own this entry.
            Collection collectionItem = collections.Find(t => t.CollectionID == sourceItem.CollectionID);
            Collection_UI item = new Collection_UI();
            item.active = collectionItem != null;
            item.source = sourceItem;
            mixedList.Add(item);
        }

        //UI处理
        mixedList = mixedList.OrderByDescending(t => t.active).ToList();
        UnityHelper.ReShow(itemList, mixedList, this._getItem);
        this.itemGrid.Reposition();
    }

    private void OnIconClick(Collection_UI data)
    {
        this.CollectionDetailCtx.RefreshDisplay(data);
    }

    #region 动态计算

    /// <summary>
    /// 获取列表物品
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    private WikiCollectionIcon _getItem(int index)
    {
        WikiCollectionIcon item = UnityHelper.CreateComponent<WikiCollectionIcon>(itemList, index, "UI/Components/Wiki/WikiCollectionIcon", this.itemGrid.transform);
        item.onClick = this.OnIconClick;
        return item;
    }

    public WikiCollectionDetailContent CollectionDetailCtx
    {
        get
        {
            // The detail panel is built only on the first click and the same instance is returned
            // afterwards.
            if (this._collectionDetail == null)
            {
                this._collectionDetail = UnityHelper.CreateContent<WikiCollectionDetailContent>(this, "UI/Components/Wiki/WikiCollectionDetailContent", this.transform);
            }
            return _collectionDetail;
        }
    }
    #endregion
}
