/*
 * Keeps lists of callbacks keyed by NotifyType on a single scene component and calls them in
 * registration order when DispatchAction fires that type. AddAction and RemoveAction edit the
 * lists, creating the dictionary on first add; Clear empties it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Destiny.Framework;

public class NotifyManager : MonoBehaviour
{
    public static NotifyManager _Instance;

    public static NotifyManager Instance
    {
        get
        {
            return _Instance;
        }
    }

    void Awake() 
    {
        
        // The static instance is set in Awake, so Instance is null before this runs and points to
        // the latest awakened component if several exist.
        _Instance = this.GetComponent<NotifyManager>();
    }

    public DataListener DataListener
    {
        get
        {
            // Looked up with GetComponent on each access, so it is null if no DataListener sits on
            // the same object.
            return this.GetComponent<DataListener>();
        }
    }

    Dictionary<NotifyType, List<Action<NotifyType, object>>> listNotifyActions;

    public void AddAction(NotifyType type, Action<NotifyType, object> action)
    {
        if (listNotifyActions == null)
            listNotifyActions = new Dictionary<NotifyType, List<Action<NotifyType, object>>>();

        List<Action<NotifyType, object>> list;
        if (listNotifyActions.ContainsKey(type))
        {
            list = listNotifyActions[type];
        }
        else 
        {
            list = new List<Action<NotifyType,object>>();
            listNotifyActions.Add(type, list);
        }

        // The same delegate may be added more than once and then runs once per entry.
        list.Add(action);
    }

    /// <summary>
    /// 移除数据变化绑定的事件
    /// </summary>
    public void RemoveAction( NotifyType type, Action<NotifyType, object> action)
    {
        if ( null != listNotifyActions && 
            listNotifyActions.ContainsKey(type))
        {
            List<Action<NotifyType, object>> list = listNotifyActions[type];
            if (list.Contains(action))
            {
                // List.Remove drops only the first matching entry, so a twice-added delegate needs
                // two calls.
                list.Remove(action);
            }
        }
    }

    /// <summary>
    /// 触发对应的通知事件
    /// </summary>
    public void DispatchAction(NotifyType type, object dataID = null) 
    {
        if (type == NotifyType.Shop_NormalLottery || type == NotifyType.Shop_RMBlLottery)
        {
            if (BubbleManager.Instance.CheckNotify(type))
            {
                return ; //如果有免费通知则不进行通知变化
            }
        }
        if (null != listNotifyActions
            && listNotifyActions.ContainsKey(type))
        {
            // Handlers run on a copy of the list, so one that adds or removes actions for this
            // type does not change the current pass; an exception in a handler stops the ones
            // after it.
            List<Action<NotifyType,object>> list = new List<Action<NotifyType,object>>(listNotifyActions[type]);
            for (int i = 0, c = list.Count; i < c; i++)
            {
                Action<NotifyType,object> action = list.Get(i);
                action(type, dataID);
            }
        }
    }

    /// <summary>
    /// 清除数据通知存储事件
    /// </summary>
    public void Clear()
    {
        if (null != listNotifyActions)
        {
            listNotifyActions.Clear();
        }
    }
}
