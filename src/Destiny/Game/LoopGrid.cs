/*
 * Recycles a fixed pool of NGUI item widgets under a grid inside a UIScrollView, so a long data
 * list scrolls vertically with only a few live objects. UpdateListItem fills the pool from the
 * start of the list, sizes the grid widget to the whole list's height and resets the scroll. While
 * a drag or its momentum runs, LateUpdate moves a whole row from one end of the pool to the other
 * and rebinds it. Each widget's name holds its current data index, and cache_itemList is kept in
 * on-screen order, which the recycling step, RenewData and ReSortCacheList depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    [RequireComponent(typeof(UIGrid))]
    [RequireComponent(typeof(UIWidget))]
    public class LoopGrid : MonoBehaviour
    {
        /// <summary>
        /// 最大循环数
        /// </summary>
        public int MaxDisplayItemNum = new int();

        /// <summary>
        /// 循环的对象
        /// </summary>
        public GameObject ItemPrefab;

        /// <summary>
        /// Raised with the recycled item's GameObject after each widget is moved and rebound in
        /// LateUpdate.
        /// </summary>
        public Action<object> ItemChangeEvent;
        public Action<GameObject> ItemClickEvent;
        /// <summary>
        /// Grid cell width in x and height in y; the Vector4 built in Awake is narrowed to these
        /// two values.
        /// </summary>
        private Vector2 m_posParam;
        private Transform m_cachedTransform;
        /// <summary>
        /// Lowest data index; LateUpdate stops moving rows toward the top once the first widget
        /// shows it.
        /// </summary>
        private int m_startIndex;
        private int m_MaxCount;
        private UIScrollView m_scrollView;
        private List<object> m_dataList;
        private UIGrid m_uigrid;
        /// <summary>
        /// Set in Awake; while false, UpdateListItem only stores the data.
        /// </summary>
        private bool _isComplete;
        private UIWidget tableWidget;
        private UIPanel _scrollerPanel;
        private Vector3 _scrollerDefaultPos;
        private int MaxColumn;
        /// <summary>
        /// Pooled item widgets in on-screen order, top row first. LateUpdate rotates rows within
        /// it, so list position and data index differ after scrolling.
        /// </summary>
        private List<UIWidget> cache_itemList = new List<UIWidget>();
        /// <summary>
        /// True while UpdateListItem rebuilds the pool, which keeps LateUpdate from recycling rows
        /// mid-rebuild.
        /// </summary>
        private bool bRenew;
        private bool _isDraging;
        /// <summary>
        /// Scroll view local position at drag start, used to tell the drag direction when neither
        /// end row is visible.
        /// </summary>
        private Vector3 startPos;

        private void Awake()
        {
            _isComplete = true;
            m_cachedTransform = this.transform;
            // The grid must be a direct child of the UIScrollView object; without one, the next
            // line throws.
            m_scrollView = m_cachedTransform.parent.GetComponent<UIScrollView>();
            _scrollerDefaultPos = m_scrollView.transform.localPosition;
            _scrollerPanel = m_scrollView.GetComponent<UIPanel>();
            m_scrollView.GetComponent<UIPanel>().cullWhileDragging = true;
            m_uigrid = GetComponent<UIGrid>();
            tableWidget = GetComponent<UIWidget>();
            // These callbacks are assigned, not added, so they replace any handlers already set on
            // the scroll view.
            m_scrollView.onDragStarted = OnDragStart;
            m_scrollView.onStoppedMoving = OnStopMoving;
            float cell_w = m_uigrid.cellWidth;
            float cell_h = m_uigrid.cellHeight;
            m_posParam = new Vector4(cell_w, cell_h);
            // A maxPerLine of 0 is treated as one item per row.
            MaxColumn = m_uigrid.maxPerLine == 0 ? 1 : m_uigrid.maxPerLine;
            // Init runs last because it needs the cached transform and grid.
            Init();
        }

        private void OnEnable()
        {
            // Reapplies stored data on re-enable, so the pool is rebound from index 0 and the
            // scroll position reset.
            if (m_dataList != null && m_dataList.Count > 0)
            {
                UpdateListItem(m_dataList);
            }
        }

        /// <summary>
        /// Rebuilds the pool from the children already under the grid, numbering them by child
        /// order in both LoopItem.Index and name; every child needs a UIWidget and a LoopItem.
        /// </summary>
        public void Init()
        {
            cache_itemList.Clear();
            int count = m_cachedTransform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform tf = m_cachedTransform.GetChild(i);
                UIWidget widget = tf.GetComponent<UIWidget>();
                widget.GetComponent<LoopItem>().Index = cache_itemList.Count;
                widget.name = cache_itemList.Count.ToString();
                // Assigning onClick replaces any earlier handler, so calling Init again does not
                // stack click callbacks.
                UIEventListener.Get(widget.gameObject).onClick = OnItemClick;
                cache_itemList.Add(widget);
            }

            if (m_dataList != null && m_dataList.Count > 0)
            {
                UpdateListItem(m_dataList);
            }
        }

        /// <summary>
        /// Rebuilds the view for a new list: restores the pool's first order, binds entries 0
        /// onward, sizes the grid widget and resets the scroll. createFunc, if given, receives the
        /// slot index, the pool and this transform and returns the widget for that slot.
        /// </summary>
        public void UpdateListItem<T>(List<T> dataList,
            Func<int, List<UIWidget>, Transform, UIWidget> createFunc = null)
        {
            bRenew = true;
            if (m_scrollView)
                m_scrollView.enabled = false;
            // The list is copied into boxed objects so the untyped recycling code can index it;
            // later edits to the caller's list are not seen.
            m_dataList = dataList.Select(t => (object) t).ToList();
            if (!_isComplete)
            {
                return;
            }

            m_startIndex = 0;
            m_MaxCount = dataList.Count;
            // Recycling reorders cache_itemList, so sorting by the Index set at creation returns
            // widgets to their first layout order before rebinding.
            ReSortCacheList();
            for (int i = 0; i < cache_itemList.Count; i++)
            {
                NGUITools.SetActive(cache_itemList[i].gameObject, false);
            }

            // Binds min(count, MaxDisplayItemNum) widgets: 50 entries with a pool of 12 binds
            // entries 0 to 11; 5 entries binds 0 to 4 and the rest stay inactive.
            if (m_MaxCount > MaxDisplayItemNum)
            {
                for (int j = 0; j < MaxDisplayItemNum; j++)
                {
                    UIWidget widget = createFunc != null ? createFunc(j, cache_itemList, transform) : CreateItem(j);
                    widget.name = j.ToString();
                    widget.Invalidate(true);
                    widget.GetComponent<LoopItem>().SetData(dataList[j]);
                    NGUITools.SetActive(widget.gameObject, j < m_MaxCount);
                }
            }
            else
            {
                for (int j = 0; j < m_MaxCount; j++)
                {
                    UIWidget widget = createFunc != null ? createFunc(j, cache_itemList, transform) : CreateItem(j);
                    widget.name = j.ToString();
                    widget.Invalidate(true);
                    widget.GetComponent<LoopItem>().SetData(dataList[j]);
                    NGUITools.SetActive(widget.gameObject, j < m_MaxCount);
                }
            }

            // Width casts the cell width before multiplying. Height covers every row less half a
            // cell: cell height 100, 7 entries and 3 columns give ceil(7/3) = 3 rows, so 300 - 50
            // = 250.
            tableWidget.width = (int) m_posParam.x * MaxColumn;
            tableWidget.height = (int) (m_posParam.y * Mathf.Ceil(m_MaxCount * 1f / MaxColumn) - m_posParam.y / 2);
            m_uigrid.Reposition();

            // Recycling is allowed again only after Reposition has laid out the fresh items.
            bRenew = false;
            if (m_scrollView)
                m_scrollView.enabled = true;
            m_scrollView.ResetPosition();
        }

        private void OnItemClick(GameObject go)
        {
            if (ItemClickEvent != null)
            {
                ItemClickEvent(go);
            }
        }

        private void ReSortCacheList()
        {
            cache_itemList = cache_itemList.OrderBy(l => l.GetComponent<LoopItem>().Index).ToList();
        }

        /// <summary>
        /// Swaps in a new list without rebuilding or scrolling: each widget keeps its slot and
        /// position and rebinds to the data index stored in its name. Widgets whose index is past
        /// the new end get entry 0 and then SetDelete. The grid is resized but not repositioned.
        /// </summary>
        public void RenewData<T>(List<T> dataList)
        {
            m_dataList = dataList.Select(t => (object) t).ToList();
            m_MaxCount = dataList.Count;
            int itemCount = cache_itemList.Count;
            for (int i = 0; i < itemCount; i++)
            {
                UIWidget widget = cache_itemList.Get(i);
                // This class always sets names to data indices, so parsing a name yields the bound
                // entry.
                int tempIndex = int.Parse(widget.name);
                if (tempIndex >= m_MaxCount)
                {
                    tempIndex = 0;
                    widget.GetComponent<LoopItem>().SetData(m_dataList.Get(tempIndex));
                    widget.GetComponent<LoopItem>().SetDelete();
                }
                else
                {
                    widget.GetComponent<LoopItem>().SetData(m_dataList.Get(tempIndex));
                    UnityHelper.SetGOActive(widget, true);
                }
            }

            tableWidget.width = (int) m_posParam.x * MaxColumn;
            tableWidget.height = (int) (m_posParam.y * Mathf.Ceil(m_MaxCount * 1f / MaxColumn) - m_posParam.y / 2);
        }

        /// <summary>
        /// Recycles one row per frame during a drag and its momentum. When the top row shows but
        /// the bottom does not, the bottom row moves above the top. In the reverse case, the top
        /// row moves below the bottom. When neither shows, the drag direction since OnDragStart
        /// decides.
        /// </summary>
        private void LateUpdate()
        {
            if (bRenew || !_isDraging)
            {
                return;
            }

            // With a single row or fewer there is no second row to move.
            if (cache_itemList.Count <= MaxColumn)
            {
                return;
            }

            int checkIndex = -1;
            int sampleIndex = -1;
            int dir = 0;
            bool isTopVisible = cache_itemList[0].isVisible;
            // Index Count - MaxColumn is the first widget of the last row.
            bool isLastVisible = cache_itemList[cache_itemList.Count - MaxColumn].isVisible;
            // Both ends visible means the whole pool is on screen and nothing needs moving.
            if (isTopVisible == isLastVisible)
            {
                if (isTopVisible)
                {
                    return;
                }
            }

            if (isTopVisible)
            {
                checkIndex = cache_itemList.Count - MaxColumn;
                sampleIndex = 0;
                dir = 1;
            }
            else if (isLastVisible)
            {
                checkIndex = MaxColumn - 1;
                sampleIndex = cache_itemList.Count - 1;
                dir = -1;
            }
            else
            {
                // Content moved up (positive y) means scrolling toward later entries, so the top
                // row goes to the bottom; no vertical movement leaves both indices at -1.
                var deltaY = m_scrollView.transform.localPosition - startPos;
                if (deltaY.y > 0)
                {
                    checkIndex = MaxColumn - 1;
                    sampleIndex = cache_itemList.Count - 1;
                    dir = -1;
                }
                else if ((m_scrollView.transform.localPosition - startPos).y < 0)
                {
                    checkIndex = cache_itemList.Count - MaxColumn;
                    sampleIndex = 0;
                    dir = 1;
                }
            }

            int checkItemIndex;
            int sampleItemIndex;

            // With indices still at -1, indexing throws ArgumentOutOfRangeException, which is
            // logged and ends this frame's pass.
            try
            {
                checkItemIndex = int.Parse(cache_itemList[checkIndex].gameObject.name);
                sampleItemIndex = int.Parse(cache_itemList[sampleIndex].gameObject.name);
            }
            catch (ArgumentOutOfRangeException e)
            {
                Logger.Log(e.ToString());
                return;
            }

            // First data index of the last data row: 10 entries in 3 columns give ceil(10/3) * 3 -
            // 3 = 9.
            int maxIndex = (int) Math.Ceiling((m_MaxCount * 1f) / MaxColumn) * MaxColumn - MaxColumn;
            // Stops at the ends of the data, when the first widget already shows entry 0 or the
            // last widget already shows the last row.
            if (sampleItemIndex <= m_startIndex || sampleItemIndex >= maxIndex)
            {
                m_scrollView.restrictWithinPanel = true;
                return;
            }

            m_scrollView.restrictWithinPanel = true;
            // Rows sit one cell height apart in y, up for dir 1 and down for dir -1.
            Vector3 deltaPos = new Vector2(0, dir * m_posParam.y);
            List<UIWidget> srcRange = null;
            List<UIWidget> targetRange = null;
            // GetRange returns copies of the slices, so targetRange can be overwritten below
            // without touching cache_itemList.
            if (isTopVisible)
            {
                srcRange = cache_itemList.GetRange(cache_itemList.Count - MaxColumn, MaxColumn);
                targetRange = cache_itemList.GetRange(0, MaxColumn);
            }
            else if (isLastVisible)
            {
                srcRange = cache_itemList.GetRange(0, MaxColumn);
                targetRange = cache_itemList.GetRange(cache_itemList.Count - MaxColumn, MaxColumn);
            }
            else
            {
                var deltaY = m_scrollView.transform.localPosition - startPos;
                if (deltaY.y > 0)
                {
                    srcRange = cache_itemList.GetRange(0, MaxColumn);
                    targetRange = cache_itemList.GetRange(cache_itemList.Count - MaxColumn, MaxColumn);
                }
                else if ((m_scrollView.transform.localPosition - startPos).y < 0)
                {
                    srcRange = cache_itemList.GetRange(cache_itemList.Count - MaxColumn, MaxColumn);
                    targetRange = cache_itemList.GetRange(0, MaxColumn);
                }
            }

            for (int i = 0; i < MaxColumn; i++)
            {
                UIWidget widget = srcRange[i];
                widget.cachedTransform.localPosition = targetRange[i].cachedTransform.localPosition + deltaPos;
                // Forward moves number the row after the last widget; backward moves number the
                // row before the first. With 3 columns, a last widget at 8 gives 9, 10, 11, and a
                // first widget at 6 gives 3, 4, 5.
                int tempIndex = checkItemIndex <= sampleItemIndex
                    ? sampleItemIndex + 1 + i
                    : sampleItemIndex - MaxColumn + i;
                widget.name = tempIndex.ToString();
                // Slots past the end of a partial last row are hidden but keep their place in the
                // layout.
                if (tempIndex >= m_dataList.Count)
                {
                    NGUITools.SetActive(widget.gameObject, false);
                }
                else
                {
                    widget.GetComponent<LoopItem>().SetData(m_dataList[tempIndex]);
                    NGUITools.SetActive(widget.gameObject, true);
                }

                // targetRange ends up holding the moved row, ready for reinsertion at the opposite
                // end.
                targetRange[i] = widget;
                if (ItemChangeEvent != null)
                {
                    ItemChangeEvent(widget.gameObject);
                }
            }

            // Moves the row within cache_itemList to match its new screen place, keeping the list
            // in top-to-bottom order.
            if (isTopVisible)
            {
                cache_itemList.RemoveRange(cache_itemList.Count - MaxColumn, MaxColumn);
                cache_itemList.InsertRange(0, targetRange);
            }
            else if (isLastVisible)
            {
                cache_itemList.RemoveRange(0, MaxColumn);
                cache_itemList.InsertRange(cache_itemList.Count, targetRange);
            }
            else
            {
                var deltaY = m_scrollView.transform.localPosition - startPos;
                if (deltaY.y > 0)
                {
                    cache_itemList.RemoveRange(0, MaxColumn);
                    cache_itemList.InsertRange(cache_itemList.Count, targetRange);
                }
                else if ((m_scrollView.transform.localPosition - startPos).y < 0)
                {
                    cache_itemList.RemoveRange(cache_itemList.Count - MaxColumn, MaxColumn);
                    cache_itemList.InsertRange(0, targetRange);
                }
            }
        }

        /// <summary>
        /// Turns on recycling and records the reference position for the drag direction.
        /// </summary>
        void OnDragStart()
        {
            _isDraging = true;
            startPos = m_scrollView.transform.localPosition;
        }

        /// <summary>
        /// Fires when movement, including momentum, ends; recycling stops until the next drag.
        /// </summary>
        void OnStopMoving()
        {
            _isDraging = false;
        }

        /// <summary>
        /// Gets the widget for a pool slot through UnityHelper. The lambda builds a fresh instance
        /// from ItemPrefab under the grid with reset rotation, unit scale and zero position, hooks
        /// clicks, and sets Index to the pool size at that moment.
        /// </summary>
        private UIWidget CreateItem(int index)
        {
            UIWidget widget = UnityHelper.GetOrCreateNewComponent(cache_itemList, index, () =>
            {
                GameObject instance = GameObject.Instantiate(ItemPrefab);
                instance.transform.parent = transform;
                instance.transform.localRotation = Quaternion.Euler(Vector3.zero);
                instance.transform.localScale = Vector3.one;

                instance.transform.localPosition = Vector3.zero;
                UIEventListener.Get(instance).onClick = OnItemClick;
                instance.GetComponent<LoopItem>().Index = cache_itemList.Count;
                return instance.GetComponent<UIWidget>();
            });

            // Rotation is reset for whatever widget the helper returns, not only new ones.
            widget.transform.localRotation = Quaternion.Euler(Vector3.zero);
            return widget;
        }

        /// <summary>
        /// Returns the live pool in current screen order; it changes as rows recycle.
        /// </summary>
        public List<UIWidget> GetItemList()
        {
            return cache_itemList;
        }

        /// <summary>
        /// 获取对象自身的T组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<T> GetItemList<T>() where T : Component
        {
            // Entries line up with GetItemList and are null where a widget lacks T.
            List<T> tList = new List<T>();
            for (int i = 0, maxCount = cache_itemList.Count; i < maxCount; i++)
            {
                UIWidget component = cache_itemList[i];
                tList.Add(component.GetComponent<T>());
            }

            return tList;
        }

        /// <summary>
        /// 获取对象自身和孩子中的T组件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<T> GetItemListInChildren<T>() where T : Component
        {
            List<T> tList = new List<T>();
            for (int i = 0, maxCount = cache_itemList.Count; i < maxCount; i++)
            {
                UIWidget component = cache_itemList[i];
                tList.Add(component.GetComponentInChildren<T>());
            }

            return tList;
        }
    }
}
