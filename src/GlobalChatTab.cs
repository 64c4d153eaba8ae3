/*
 * Builds the world-channel chat list from ChatCache.Instance.WorldChatMessageList. InitData shows
 * the last 30 cached messages. RenewMsgData later appends only messages newer than curTime, the
 * time of the last message shown. renewMsgList asks the cache for display data for senders with no
 * level, spawns a left or right row per message and lays the table out again. listMsgItem keeps at
 * most 30 rows and destroys the oldest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Destiny.Game;
using Destiny.Framework;

public class GlobalChatTab : ChatTabBase
{
    public List<ChatMsgItem> listMsgItem = new List<ChatMsgItem>();

    public void InitData()
    {
        int count = ChatCache.Instance.WorldChatMessageList.Count;
        // For example, 45 cached messages give GetRange(15, 30), which is items 15 to 44; with 30
        // or fewer, the cache list itself is passed.
        List<ChatMessage> list = count > 30 ? ChatCache.Instance.WorldChatMessageList.GetRange(count - 30, 30) : ChatCache.Instance.WorldChatMessageList;
    
        renewMsgList(list);
    }

    #region 查询数据

    /// <summary>
    /// Only moves curTime to the newest cached time, or to MinValue when the cache is empty; it
    /// sends no request.
    /// </summary>
    private void queryList()
    {
        if (ChatCache.Instance.WorldChatMessageList.Count == 0)
        {
            curTime = DateTime.MinValue;
        }
        else
        {
            curTime = ChatCache.Instance.WorldChatMessageList.LastOrDefault().CreateTime;
        }
    }

    public override void RenewMsgData()
    {
        // Skipped while the tab is hidden; curTime doesn't advance, so the next call on an active
        // tab picks up everything newer.
        if (!this.isActiveAndEnabled) { return; }

        // Because the comparison is strictly greater, a message with exactly the time of the last
        // one shown is not picked up.
        List<ChatMessage> list = ChatCache.Instance.WorldChatMessageList.Where(t => t.CreateTime > curTime).ToList();
        renewMsgList(list);
    }

    public override void RenewGamerList()
    {
        listMsgItem.ForEach(t => t.RenewGamerData(null));
    }
    #endregion

    #region 重新加载数据

    private void renewMsgList(List<ChatMessage> listMsg)
    {
        if (listMsg == null || listMsg.Count == 0)
        {
            return;
        }
        //获取玩家数据
        List<Guid> gamerids = listMsg.Where(t => t.GamerLevel <= 0).Select(t => t.GamerID).ToList();
        // Senders whose level is 0 or less have no display data yet, so only their IDs are
        // queried.
        ChatCache.Instance.QueryGameDisplay(gamerids);

        //保存每一条数据的创建时间
        curTime = listMsg.LastOrDefault().CreateTime;

        lastIndex = ChatCache.Instance.WorldChatMessageList.Count;

        for (int i = 0; i < listMsg.Count; i++)
        {
            ChatMessage msg = listMsg.Get(i);

            ChatMsgItem obj = null;

            if (!msg.IsMine)
            {
                obj = _getLeftItem();
            }
            else
            {
                obj = _getRightItem();
            }

            obj.SetData(msg);
        }

        //重新排序
        if (this.isActiveAndEnabled)
        {
            // Coroutines can only start on an active object, so a hidden tab lays out and scrolls
            // at once in the else branch.
            StartCoroutine(YieldToResposition());
        }
        else
        {
            TableOuter.Reposition();
            moveToBottom();
        }
    }
    #endregion

    #region 下拉刷新

    private void OnDrageFinishedHandler()
    {
        // The drag counts as reaching the end when the y offset computed for the content's lower
        // bound is at most 1.
        UnityEngine.Vector3 constraint = mScrollView.panel.CalculateConstrainOffset(mScrollView.bounds.min, mScrollView.bounds.min);
        if (constraint.y <= 1)
        {
            //请求下拉刷新
            queryList();
        }
    }
    #endregion

    #region 获取子控件对象

    private ChatMsgItem _getRightItem()
    {
        int count = listMsgItem.Count;

        // Keeps 30 items by dropping the oldest tracked item.
        if (count >= 30)
        {
            //销毁第一个
            Destroy(listMsgItem[0].gameObject);
            //并且移除队列
            listMsgItem.RemoveAt(0);
        }

        // Each new row is appended and becomes lastItem, so the newest message is always last in
        // listMsgItem.
        ChatMsgItem _item = UnityHelper.CreateContent<ChatMsgItem>(this, "UI/Components/Chat/ChatMsgRightItem", this.transOuter);
        listMsgItem.Add(_item);
        lastItem = _item.transform;
        return _item;
    }

    /// <summary>
    /// Uses the same cap and bookkeeping as _getRightItem, with the left-side prefab.
    /// </summary>
    private ChatMsgItem _getLeftItem()
    {
        int count = listMsgItem.Count;

        if (count >= 30)
        {
            //销毁第一个
            Destroy(listMsgItem[0].gameObject);
            //并且移除队列
            listMsgItem.RemoveAt(0);
        }

        ChatMsgItem _item = UnityHelper.CreateContent<ChatMsgItem>(this, "UI/Components/Chat/ChatMsgLeftItem", this.transOuter);
        listMsgItem.Add(_item);
        lastItem = _item.transform;
        return _item;
    }
    #endregion
}
