/*
 * Recycles a pool of NGUI widgets inside a UIScrollView one item at a time, along a horizontal or
 * vertical UIGrid. UpdateListItem binds the first entries and repositions the grid. In each
 * LateUpdate, when only one end of the pool is visible, the far-end item moves next to the visible
 * end and is renamed to its new data index. Init must run first, because Awake does not build
 * cache_itemList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 循环滚动
    /// </summary>
    [RequireComponent(typeof(UIGrid))]
    public class LoopScrollView : MonoBehaviour
    {
        /// <summary>
        /// 最大循环数
        /// </summary>
        public int MaxCreateItemCount = new int();

        /// <summary>
        /// 循环的对象
        /// </summary>
        public GameObject ItemPrefab;

        public Action<object> ItemChangeEvent;

        /// <summary>
        /// Cell width, cell height, then 1 or 0 flags for horizontal and vertical arrangement,
        /// which zero the move offset on the unused axis.
        /// </summary>
        private Vector4 m_posParam;
        private Transform m_cachedTransform;
        private int m_startIndex;
        private int m_MaxCount;
        private UIScrollView m_scrollView;
        /// <summary>
        /// Holds the caller's list itself, not a copy.
        /// </summary>
        private List<object> m_dataList;
        private UIGrid m_uigrid;
        private List<UIWidget> cache_itemList = new List<UIWidget>();

        private void Awake()
        {
            m_cachedTransform = this.transform;
            m_scrollView = m_cachedTransform.parent.GetComponent<UIScrollView>();
            m_scrollView.GetComponent<UIPanel>().cullWhileDragging = true;

            m_uigrid = GetComponent<UIGrid>();
            float cell_w = m_uigrid.cellWidth;
            float cell_h = m_uigrid.cellHeight;
            m_posParam = new Vector4(cell_w, cell_h, m_uigrid.arrangement == UIGrid.Arrangement.Horizontal ? 1 : 0,
                m_uigrid.arrangement == UIGrid.Arrangement.Vertical ? 1 : 0);
        }

        /// <summary>
        /// Collects the grid's existing children as the pool, adding a UIWidget where one is
        /// missing and naming each by its position.
        /// </summary>
        public void Init()
        {
            cache_itemList.Clear();
            for (int i = 0; i < m_cachedTransform.childCount; i++)
            {
                Transform tf = m_cachedTransform.GetChild(i);
                UIWidget component = tf.GetComponent<UIWidget>();
                if (component == null)
                {
                    component = tf.gameObject.AddComponent<UIWidget>();
                }

                component.name = cache_itemList.Count.ToString();
                cache_itemList.Add(component);
            }
        }

        /// <summary>
        /// Binds entries 0 onward to at most MaxCreateItemCount widgets and hides surplus pool
        /// widgets when the list is shorter; prefabs need a LoopItem to receive each entry.
        /// </summary>
        public void UpdateListItem(List<object> dataList)
        {
            m_startIndex = 0;
            m_MaxCount = dataList.Count;
            m_dataList = dataList;

            if (m_MaxCount > MaxCreateItemCount)
            {
                for (int i = 0; i < MaxCreateItemCount; i++)
                {
                    UIWidget widget = CreateItem(i);
                    widget.name = i.ToString();
                    widget.Invalidate(true);
                    widget.GetComponent<LoopItem>().SetData(dataList[i]);
                    NGUITools.SetActive(widget.gameObject, i < m_MaxCount);
                }
            }
            else
            {
                for (int i = 0; i < m_MaxCount; i++)
                {
                    UIWidget widget = CreateItem(i);
                    widget.name = i.ToString();
                    widget.Invalidate(true);
                    widget.GetComponent<LoopItem>().SetData(dataList[i]);
                    NGUITools.SetActive(widget.gameObject, i < m_MaxCount);
                }

                for (int i = m_MaxCount; i < cache_itemList.Count; i++)
                {
                    NGUITools.SetActive(cache_itemList[i].gameObject, false);
                }
            }

            m_uigrid.Reposition();
        }

        private UIWidget CreateItem(int index)
        {
            UIWidget widget = UnityHelper.GetOrCreateNewComponent(cache_itemList, index, () =>
            {
                GameObject instance = GameObject.Instantiate(ItemPrefab);
                instance.transform.parent = transform;
                instance.transform.localScale = Vector3.one;
                instance.transform.localPosition = Vector3.zero;
                return instance.GetComponent<UIWidget>();
            });

            return widget;
        }

        void LateUpdate()
        {
            // Moving needs at least two widgets.
            if (cache_itemList.Count <= 1)
            {
                return;
            }

            int checkIndex = -1;
            int sampleIndex = -1;
            int dir = 0;
            bool isTopVisible = cache_itemList[0].isVisible;
            bool isLastVisible = cache_itemList[cache_itemList.Count - 1].isVisible;
            // With both ends visible or both hidden, the pool stays in place.
            if (isTopVisible == isLastVisible)
            {
                return;
            }

            if (isTopVisible)
            {
                checkIndex = cache_itemList.Count - 1;
                sampleIndex = 0;
                dir = 1;
            }
            else if (isLastVisible)
            {
                checkIndex = 0;
                sampleIndex = cache_itemList.Count - 1;
                dir = -1;
            }

            int checkItemIndex = int.Parse(cache_itemList[checkIndex].gameObject.name);
            int sampleItemIndex = int.Parse(cache_itemList[sampleIndex].gameObject.name);
            // At entry 0 or the last entry, bounds restriction is turned back on and no move
            // happens; in mid-list it is off.
            if (sampleItemIndex <= m_startIndex || sampleItemIndex >= m_MaxCount - 1)
            {
                m_scrollView.restrictWithinPanel = true;
                return;
            }

            m_scrollView.restrictWithinPanel = false;
            UIWidget from = cache_itemList[checkIndex];
            // One cell before the first item or after the last, on the grid's axis: horizontal
            // with dir 1 gives x - cellWidth; vertical with dir 1 gives y + cellHeight.
            Vector3 deltaPos = new Vector2(-dir * m_posParam.x * m_posParam.z, dir * m_posParam.y * m_posParam.w);
            from.cachedTransform.localPosition = cache_itemList[sampleIndex].cachedTransform.localPosition + deltaPos;
            // After RemoveAt shrinks the list, inserting at the old Count - 1 appends, so the item
            // lands at the opposite end either way.
            cache_itemList.RemoveAt(checkIndex);
            cache_itemList.Insert(sampleIndex, from);

            // SetData is not called here; the item's name carries its new data index when
            // ItemChangeEvent fires.
            from.name = checkItemIndex <= sampleItemIndex ? (sampleItemIndex + 1).ToString() : (sampleItemIndex - 1).ToString();
            if (ItemChangeEvent != null)
            {
                ItemChangeEvent(from.gameObject);
            }
        }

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
            List<T> tList = new List<T>();
            foreach (var component in cache_itemList)
            {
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
            foreach (var component in cache_itemList)
            {
                tList.Add(component.GetComponentInChildren<T>());
            }

            return tList;
        }
    }
}
