/*
 * Builds the guild chat list from GuildCache.Instance messages of three kinds. renewMsgList sends
 * Chat messages to ChatMsgItem rows, TreasuremapDonate and Want messages to GuildMsgItem rows that
 * can remove themselves, and every other type to GuildSystemMsgItem rows. GuildUIHelper.IsMine
 * picks the left or right side. Chat and guild rows share listMsgItem and one cap of 30, while
 * system rows have their own list and cap. InitData fills from the cache once, then calls
 * queryList, which a finished pull-down drag also calls, to request newer events from the server
 * starting at curTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Game;
using UnityEngine;
using Destiny.Framework;

public class GuildChatTab : ChatTabBase
{
    #region 成员

    //记录每一条消息
    private List<ChatMsgItem> listMsgItem = new List<ChatMsgItem>();

    //保存所有的系统消息
    private List<GuildSystemMsgItem> listSystemItem = new List<GuildSystemMsgItem>();
    #endregion

    #region 加载默认数据

    /// <summary>
    /// Guards the fill from the cache, so later InitData calls only send the query.
    /// </summary>
    private bool isFirstLoad = true;

    public void InitData()
    {
        //加载默认数据
        if (isFirstLoad)
        {
            isFirstLoad = false;

            // For example, 50 cached messages keep GetRange(20, 30).
            List<IGuildMessage> list = GuildCache.Instance.GetMsgList(curTime);

            int count = list.Count;     //当前消息总数量

            List<IGuildMessage> _tempList = count > 30 ? list.GetRange(count - 30, 30) : list;

            renewMsgList(_tempList);
        }

        queryList();
    }

    private void queryList()
    {
        //正在查询
        GuildCache.Instance.IsQueryGuildEvent = true;

        if (GuildCache.Instance.ListMessage.Count == 0)
        {
            curTime = DateTime.MinValue;
        }
        else
        {
            // The request starts from the newest cached message date, or from DateTime.MinValue
            // when the cache is empty.
            curTime = GuildCache.Instance.ListMessage.LastOrDefault().Date;
        }

        ClientHelper.SendRequest(this, GameRequestType.GuildQueryEventList, curTime);
    }
    #endregion

    #region 重新加载数据

    public override void RenewMsgData()
    {
        // GetMsgList is asked from curTime, and the last 30 of its result are shown, as in
        // InitData.
        List<IGuildMessage> list = GuildCache.Instance.GetMsgList(curTime);

        int count = list.Count;     //当前消息总数量

        List<IGuildMessage> _tempList = count > 30 ? list.GetRange(count - 30, 30) : list;

        renewMsgList(_tempList);
    }

    public override void RenewGamerList()
    {
        listMsgItem.ForEach(t => t.RenewGamerData(null));
    }

    /// <summary>
    /// With an ID, only the first row whose GetUniqueID matches is refreshed. Without one, every
    /// row is refreshed over a copy, so removals from listMsgItem during the calls can't break the
    /// loop.
    /// </summary>
    public void RenewGiveMsg(string uniqueID = null)
    {
        if (uniqueID != null)
        {
            ChatMsgItem _item = listMsgItem.Find(t => t.GetUniqueID() == uniqueID);
            if (_item != null) _item.RenewGiveStatus();
        }
        else
        {
            listMsgItem.ToList().ForEach(t => t.RenewGiveStatus());
        }
    }

    private void OnRemoveNotifyHandler(GuildMsgItem item)
    {
        // A removed notice is hidden and leaves the list, then the table is laid out again.
        UnityHelper.SetGOActive(item, false);
        listMsgItem.Remove(item);
        UnityHelper.RepositionUITable(transOuter.gameObject);
    }
    private void renewMsgList(List<IGuildMessage> listMsg)
    {
        if (listMsg == null || listMsg.Count == 0)
        {
            return;
        }
        //获取玩家数据
        List<Guid> gamerids = listMsg.Select(t => GuildUIHelper.GetGamerID(t)).ToList();
        // Every message's sender is queried, unlike the world tab, which queries only senders with
        // no level.
        GuildCache.Instance.QueryGameDisplay(gamerids);

        //保存每一条数据的创建时间
        curTime = listMsg.LastOrDefault().Date;

        // _index starts after the existing system rows, goes up by one per system message and is
        // passed to _getSystemItem.
        int _index = listSystemItem.Count;     //公会成员申请划分数据 从这开始

        for (int i = 0; i < listMsg.Count; i++)
        {
            IGuildMessage msg = listMsg.Get(i);

            //系统消息
            if (msg.Type != GuildMessageType.TreasuremapDonate && msg.Type != GuildMessageType.Chat && msg.Type != GuildMessageType.Want)
            {
                // Any type other than TreasuremapDonate, Chat and Want is a system notice.
                GuildSystemMsgItem obj = _getSystemItem(_index); _index++;

                obj.SetData(msg);
            }
            //聊天消息
            else if (msg.Type == GuildMessageType.Chat)
            {
                ChatMsgItem obj = null;

                //别人发送的消息
                if (!GuildUIHelper.IsMine(msg))
                {
                    obj = _getMsgLeftItem();
                }
                //自己发送的消息
                else
                {
                    obj = _getMsgRightItem();
                }

                obj.SetData(msg);
            }
            else
            {
                GuildMsgItem obj = null;
                
                //别人发送的消息
                if (!GuildUIHelper.IsMine(msg))
                {
                    obj = _getLeftItem();
                }
                //自己发送的消息
                else
                {
                    obj = _getRightItem();
                }

                obj.SetData(msg);
            }
        }

        //重新排序
        if (this.isActiveAndEnabled)
        {
            // When the tab is active, it lays out at once and again from the coroutine; a hidden
            // tab can't start a coroutine, so it scrolls directly.
            TableOuter.Reposition();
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

    /// <summary>
    /// This method and the other three chat and guild row getters all trim the same listMsgItem, so
    /// 30 is a combined cap: a 31st row of either kind destroys the oldest row of any kind.
    /// </summary>
    private ChatMsgItem _getMsgRightItem()
    {
        int count = listMsgItem.Count;

        if (count >= 30)
        {
            //销毁第一个
            Destroy(listMsgItem.Get(0).gameObject);
            //并且移除队列
            listMsgItem.RemoveAt(0);
        }

        ChatMsgItem _item = UnityHelper.CreateContent<ChatMsgItem>(this, "UI/Components/Chat/ChatMsgRightItem", this.transOuter);
        listMsgItem.Add(_item);
        lastItem = _item.transform;
        return _item;
    }

    private ChatMsgItem _getMsgLeftItem()
    {
        int count = listMsgItem.Count;

        if (count >= 30)
        {
            //销毁第一个
            Destroy(listMsgItem.Get(0).gameObject);
            //并且移除队列
            listMsgItem.RemoveAt(0);
        }

        ChatMsgItem _item = UnityHelper.CreateContent<ChatMsgItem>(this, "UI/Components/Chat/ChatMsgLeftItem", this.transOuter);
        listMsgItem.Add(_item);
        lastItem = _item.transform;
        return _item;
    }

    private GuildMsgItem _getRightItem()
    {
        int count = listMsgItem.Count;

        if (count >= 30)
        {
            //销毁第一个
            Destroy(listMsgItem.Get(0).gameObject);
            //并且移除队列
            listMsgItem.RemoveAt(0);
        }

        GuildMsgItem _item = UnityHelper.CreateContent<GuildMsgItem>(this, "UI/Components/Guild/GuildMsgRightItem", this.transOuter);
        listMsgItem.Add(_item);

        // Lets the row take itself out of listMsgItem through OnRemoveNotifyHandler.
        _item.OnRemoveNotify = OnRemoveNotifyHandler;

        lastItem = _item.transform;
        return _item;
    }

    private GuildMsgItem _getLeftItem()
    {
        int count = listMsgItem.Count;

        if (count >= 30)
        {
            //销毁第一个
            Destroy(listMsgItem.Get(0).gameObject);
            //并且移除队列
            listMsgItem.RemoveAt(0);
        }

        GuildMsgItem _item = UnityHelper.CreateContent<GuildMsgItem>(this, "UI/Components/Guild/GuildMsgLeftItem", this.transOuter);
        listMsgItem.Add(_item);

        _item.OnRemoveNotify = OnRemoveNotifyHandler;

        lastItem = _item.transform;
        return _item;
    }

    private GuildSystemMsgItem _getSystemItem(int index)
    {
        // From 30 notices on, the oldest is destroyed and dropped, so the new one is added at the
        // bottom.
        if (listSystemItem.Count >= 30)
        {
            Destroy(listSystemItem.Get(0).gameObject);
            listSystemItem.RemoveAt(0);
        }
        // The new row is not added to listSystemItem here; the list and index are passed to
        // CreateComponent.
        GuildSystemMsgItem model = UnityHelper.CreateComponent<GuildSystemMsgItem>(listSystemItem, index, "UI/Components/Guild/GuildSystemMsgItem", this.transOuter);
        lastItem = model.transform;
        return model;
    }
    #endregion
}
