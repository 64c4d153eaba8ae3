/*
 * Recycles a fixed pool of NGUI widgets under a UITable so that a vertically scrolling grid can
 * show a long data list. Awake hooks the parent UIScrollView's drag callbacks and collects the
 * existing children. UpdateListItem binds data from index 0 and sizes the table to the whole list,
 * while RenewData rebinds the data in place. During a drag, LateUpdate moves one row of MaxColumn
 * widgets from the edge that left view to the opposite edge and rebinds it. Each widget's name
 * holds its data index, and that name is parsed back when rows shift or rebind.
 */
namespace Destiny.Game {
    using System.Collections.Generic;
    using System.Linq;
    using Destiny.Framework;
    using UnityEngine;
    
    [RequireComponent(typeof(UIWidget))]
    [RequireComponent(typeof(UITable))]
    public class LoopTable : MonoBehaviour {
        /// <summary>
        /// 横向最大数量
        /// </summary>
        public int MaxRow;

        /// <summary>
        /// 纵向最大数量
        /// </summary>
        public int MaxColumn;

        /// <summary>
        /// Cloned by CreateItem when more widgets are needed; the clone must carry UIWidget and
        /// LoopItem components.
        /// </summary>
        public GameObject ItemPrefab;

        public System.Action<object> ItemChangeEvent;

        public System.Action<GameObject> ItemClickEvent;

        /// <summary>
        /// Widget pool in display order, top row first; LateUpdate reads its first and last
        /// MaxColumn entries as the top and bottom rows.
        /// </summary>
        public List<UIWidget> cache_itemList = new List<UIWidget>();

        /// <summary>
        /// Size of one cell, widget size plus table padding; _getItemBounds measures it once, and
        /// it is used for row shifts and for the table size.
        /// </summary>
        private Vector2 m_posParam = Vector2.zero;

        private Transform m_cachedTransform;

        private int m_startIndex = 0;

        private int m_MaxCount;

        private UIScrollView m_scrollView;

        private List<object> m_dataList;

        private UITable m_uitable;

        private UIWidget tableWidget;

        private UIPanel _scrollerPanel;

        private Vector3 _scrollerDefaultPos;

        /// <summary>
        /// Set in Awake; until then UpdateListItem only stores the data, which Init applies later.
        /// </summary>
        private bool _isComplete;

        /// <summary>
        /// True from the scroll view's drag start until it reports it has stopped moving;
        /// LateUpdate recycles rows only in that span.
        /// </summary>
        private bool _isDraging;

        private void Awake() {
            this.m_cachedTransform = this.transform;
            // The parent must carry a UIScrollView with a UIPanel, since both are used without
            // checks.
            this.m_scrollView = this.m_cachedTransform.parent.GetComponent<UIScrollView>();
            this._scrollerDefaultPos = this.m_scrollView.transform.localPosition;
            this._scrollerPanel = this.m_scrollView.GetComponent<UIPanel>();
            // Culling while dragging keeps each widget's isVisible current during drags, and
            // LateUpdate relies on that to detect a row leaving view.
            this._scrollerPanel.cullWhileDragging = true;
            this.m_uitable = this.GetComponent<UITable>();
            this.tableWidget = this.GetComponent<UIWidget>();
            this._isComplete = true;
            this.m_scrollView.onDragStarted = this.OnDragStart;
            this.m_scrollView.onStoppedMoving = this.OnStopMoving;
            this.Init();
        }

        /// <summary>
        /// Rebuilds the pool from the current children in sibling order, setting each
        /// LoopItem.Index and name to 0, 1, 2 and so on; every child needs UIWidget and LoopItem.
        /// </summary>
        public void Init() {
            this.cache_itemList.Clear();
            for (int i = 0, count = this.m_cachedTransform.childCount; i < count; i++) {
                Transform trans = this.m_cachedTransform.GetChild(i);
                UIWidget item = trans.GetComponent<UIWidget>();
                item.GetComponent<LoopItem>().Index = cache_itemList.Count;
                item.name = cache_itemList.Count.ToString();
                cache_itemList.Add(item);
            }

            if (this.m_dataList != null && this.m_dataList.Count > 0) {
                this.UpdateListItem<object>(this.m_dataList);
            }
        }

        public void UpdateListItem<T>(List<T> dataList) {
            // A new list of the same elements as objects, so later adds or removes on the caller's
            // list are not seen.
            this.m_dataList = dataList.Select<T, object>(t => {
                return t;
            }).ToList();
            if (!_isComplete) {
                return;
            }
            this.m_startIndex = 0;
            this.m_MaxCount = dataList.Count;
            // Scrolling rotates the pool, so widgets are moved back to the origin and sorted by
            // LoopItem.Index before rebinding from index 0.
            ReSortCacheList();
            for (int i = 0; i < cache_itemList.Count; i++) {
                NGUITools.SetActive(cache_itemList[i].gameObject, false);
            }
            switch (this.MaxColumn) {
                default:
                // At most MaxColumn*MaxRow items are bound: with 3 columns, 4 rows and 20 items,
                // items 0 to 11 get widgets and LateUpdate brings in the rest while dragging.
                var showItemMaxCount = MaxColumn * MaxRow;
                if (m_MaxCount > showItemMaxCount) {
                    for (int i = 0; i < showItemMaxCount; i++) {
                        UIWidget uIWidget = CreateItem(i);
                        uIWidget.name = i.ToString();
                        uIWidget.Invalidate(true);
                        uIWidget.GetComponent<LoopItem>().SetData(dataList[i]);
                        UnityHelper.SetGOActive(uIWidget, i < m_MaxCount);
                    }
                } else {
                    for (int i = 0; i < m_MaxCount; i++) {
                        UIWidget uIWidget = CreateItem(i);
                        uIWidget.name = i.ToString();
                        uIWidget.Invalidate(true);
                        uIWidget.GetComponent<LoopItem>().SetData(dataList[i]);
                        UnityHelper.SetGOActive(uIWidget, i < m_MaxCount);
                    }
                }
                break;
            }
            this._getItemBounds();
            // The table spans the whole list, not just the pool, so the scroll view can travel its
            // full length: a cell height of 100 with 20 items in 3 columns gives ceil(20/3) = 7
            // rows, so the height is 700.
            this.tableWidget.width = (int)this.m_posParam.x * this.MaxColumn;
            this.tableWidget.height = (int)(this.m_posParam.y * Mathf.Ceil(m_MaxCount * 1f / MaxColumn));
            this.m_uitable.Reposition();
            this.m_scrollView.transform.localPosition = _scrollerDefaultPos;
            this._scrollerPanel.clipOffset = Vector2.zero;
        }

        private void OnItemClick(GameObject go) {
            if (ItemClickEvent != null) {
                ItemClickEvent(go);
            }
        }

        private void ReSortCacheList() {
            for (int i = 0, count = cache_itemList.Count; i < count; i++) {
                cache_itemList[i].transform.localPosition = Vector3.zero;
            }
            cache_itemList.Sort((t1, t2) => {
                return t1.GetComponent<LoopItem>().Index.CompareTo(t2.GetComponent<LoopItem>().Index);
            });
        }

        /// <summary>
        /// 从外部去刷新缓存数据
        /// </summary>
        public void RenewData<T>(List<T> dataList)
        {
            // Rebinds each pooled widget to the data index stored in its name, leaving the scroll
            // position and layout as they are.
            m_dataList = dataList.Select<T,object>(t=>{
                return t;
            }).ToList();
            m_MaxCount = dataList.Count;
            for (int i = 0, count = cache_itemList.Count; i < count; i++)
            {
                UIWidget widget = cache_itemList.Get<UIWidget>(i);
                var index = int.Parse(widget.name);

                // An index past the new end rebinds to item 0 and calls LoopItem.SetDelete; for
                // example, with 10 items a widget named 12 takes this path.
                if (index >= m_MaxCount)
                {
                    index = 0;
                    widget.GetComponent<LoopItem>().SetData(m_dataList.Get<object>(index));
                    widget.GetComponent<LoopItem>().SetDelete();
                }
                else
                {
                    widget.GetComponent<LoopItem>().SetData(m_dataList.Get<object>(index));
                    UnityHelper.SetGOActive(widget, true);
                }
            }
            this.tableWidget.width = (int)this.m_posParam.x * this.MaxColumn;
            this.tableWidget.height = (int)(this.m_posParam.y * Mathf.Ceil(m_MaxCount * 1f / MaxColumn));
        }

        private void LateUpdate() {
            if (!_isDraging) {
                return;
            }
            if (cache_itemList.Count <= MaxColumn) {
                return;
            }
            var directionIndex = -1;
            var itemIndex = -1;
            var directionRatio = 0;

            var topItemVisible = cache_itemList[0].isVisible;
            var bottomItemVisible = cache_itemList[cache_itemList.Count-MaxColumn].isVisible;
            // Only when exactly one of the two edge rows is visible has the other fully left view;
            // equal visibility means no row moves.
            if (topItemVisible == bottomItemVisible) {
                return;
            }
            // With the top row visible and the bottom row hidden, the bottom row moves above the
            // top one and takes the preceding data indices; the other branch moves the top row
            // below the bottom one.
            if (topItemVisible) {
                directionIndex = cache_itemList.Count - MaxColumn;
                itemIndex = 0;
                directionRatio = 1;
            } else if (bottomItemVisible) {
                directionIndex = MaxColumn - 1;
                itemIndex = cache_itemList.Count-1;
                directionRatio = -1;
            }
            var leftItemIndex = int.Parse(cache_itemList[directionIndex].gameObject.name);
            var rightItemIndex = int.Parse(cache_itemList[itemIndex].gameObject.name);
            // Stops at the ends: upward once the top row's first index is at or below
            // m_startIndex, downward once the bottom row's last widget shows the final item.
            if (rightItemIndex <= m_startIndex || rightItemIndex >= m_MaxCount - 1) {
                return;
            }
            Vector3 deltaPos = new Vector2(0, directionRatio * this.m_posParam.y);
            List<UIWidget> left = null;
            List<UIWidget> right = null;
            if (topItemVisible) {
                left = this.cache_itemList.GetRange(cache_itemList.Count-MaxColumn, MaxColumn);
                right = this.cache_itemList.GetRange(0, MaxColumn);
            } else {
                left = this.cache_itemList.GetRange(0, MaxColumn);
                right = this.cache_itemList.GetRange(cache_itemList.Count - MaxColumn, MaxColumn);
            }
            for (int i = 0; i < MaxColumn; i++) {
                var curItem = left[i];
                curItem.cachedTransform.localPosition = right[i].cachedTransform.localPosition + deltaPos;
                // Going down, a bottom row ending at 11 with 3 columns yields 12, 13 and 14; going
                // up, a top row starting at 3 yields 0, 1 and 2.
                var number = leftItemIndex <= rightItemIndex ? rightItemIndex + 1 + i : rightItemIndex - MaxColumn + i;
                curItem.name = number.ToString();
                // Past the data end SetData is skipped and the item is hidden.
                if (number < m_dataList.Count) {
                    curItem.GetComponent<LoopItem>().SetData(m_dataList[number]);
                    NGUITools.SetActive(curItem.gameObject, true);
                } else {
                    NGUITools.SetActive(curItem.gameObject, false);
                }
                right[i] = curItem;
                if (this.ItemChangeEvent != null) {
                    this.ItemChangeEvent(curItem.gameObject);
                }
            }
            // Reinserting at the matching end keeps cache_itemList in top-to-bottom order for the
            // next frame's edge checks.
            if (topItemVisible) {
                this.cache_itemList.RemoveRange(cache_itemList.Count - MaxColumn, MaxColumn);
                this.cache_itemList.InsertRange(0, right);
            } else {
                this.cache_itemList.RemoveRange(0, MaxColumn);
                this.cache_itemList.InsertRange(this.cache_itemList.Count, right);
            }
        }
        /// <summary>
        /// 滚动开始
        /// </summary>
        private void OnDragStart() {
            _isDraging = true;
        }
        /// <summary>
        /// 滚动结束
        /// </summary>
        private void OnStopMoving() {
            _isDraging = false;
        }

        /// <summary>
        /// Measured once from the first pooled widget; if the pool is empty the value stays zero
        /// and the next call retries.
        /// </summary>
        private void _getItemBounds() {
            if (this.m_posParam != Vector2.zero) {
                return;
            }
            if (this.cache_itemList.Count > 0) {
                UIWidget widget = this.cache_itemList[0];
                float width = this.m_uitable.padding.x + widget.width;
                float height = this.m_uitable.padding.y + widget.height;
                this.m_posParam = new Vector2(width, height);
            }
        }

        public List<UIWidget> GetItemList() {
            return this.cache_itemList;
        }

        public List<T> GetItemList<T>() where T : Component {
            List<T> list = new List<T>();
            for (int i = 0, len = this.cache_itemList.Count; i < len; i++) {
                UIWidget item = this.cache_itemList[i];
                list.Add(item.GetComponent<T>());
            }
            return list;
        }

        public List<T> GetItemListInChildren<T>() where T : Component {
            List<T> list = new List<T>();
            for (int i = 0, len = this.cache_itemList.Count; i < len; i++) {
                UIWidget item = this.cache_itemList[i];
                list.Add(item.GetComponentInChildren<T>());
            }
            return list;
        }
        /// <summary>
        /// The factory builds a widget from ItemPrefab under this table at the local origin, wires
        /// OnItemClick and sets LoopItem.Index to the pool size at that moment; rotation is reset
        /// on every returned widget.
        /// </summary>
        private UIWidget CreateItem(int index) {
            UIWidget result = this.cache_itemList.GetOrCreateNewComponent(index, () => {
                GameObject obj = Object.Instantiate(this.ItemPrefab);
                obj.transform.parent = this.m_cachedTransform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                UIEventListener.Get(obj).onClick = this.OnItemClick;
                obj.GetComponent<LoopItem>().Index = cache_itemList.Count;
                return obj.GetComponent<UIWidget>();
            });
            result.transform.localRotation = Quaternion.Euler(Vector3.zero);
            return result;
        }
    }
}
