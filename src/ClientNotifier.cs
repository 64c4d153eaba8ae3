/*
 * Routes notifications keyed by GameLogType to handlers that are registered either one at a time
 * or by scanning a type's public methods for Observer attributes. Bind<T>(ui) records the instance
 * in _addedListeners and refuses a second bind of it. Unbind removes every observer owned by that
 * instance under every key. NotifyAll first raises OnNotityAction and then calls each observer of
 * that type. Notify<T> calls only the observers whose ModuleKey equals typeof(T).Name and discards
 * their exceptions.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Destiny.Framework;

public class ClientNotifier
{
    //存储通知及其绑定的事件，注意为List
    private Dictionary<GameLogType, List<NotifyObserver>> _observerTable = new Dictionary<GameLogType, List<NotifyObserver>>();

    //增加的监听器
    private List<object> _addedListeners = new List<object>();

    /// <summary>
    /// Raised by NotifyAll with only the type, before any observer runs. Notify&lt;T&gt; does not
    /// raise it.
    /// </summary>
    public Action<GameLogType> OnNotityAction;

    public ClientNotifier()
    {
    }


    static readonly ClientNotifier _instance = new ClientNotifier();

    public static ClientNotifier GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Appends to the existing list when notifyType already has observers.
    /// </summary>
    public void Bind<T>(GameLogType notifyType, T ui, Action<GameEvent> method)
    {
        NotifyObserver temp = new NotifyObserver();
        // ModuleKey is the static type argument's name, not the runtime type of ui. Binding
        // through a base-typed variable records the base name, and Notify<T> then matches on that
        // name.
        temp.ModuleKey = typeof (T).Name;
        temp.owner = ui;
        temp.Action = method;

        _observerTable.Add(notifyType, temp, false);
    }

    public bool Bind<T>(T ui)
    {
        if (ui == null)
        {
            return false;
        }

        string key = typeof (T).Name;

        //当没有推入的监听器的时候才会推入
        if (!_addedListeners.Has(u => u == (object) ui))
        {
            _addedListeners.Add(ui);

            // GetMethods returns only public methods. Attribute lookup below passes inherit false,
            // so only attributes declared on the method itself count.
            MethodInfo[] methods = typeof (T).GetMethods();
            for (int i = 0, max = methods.Length; i < max; i++)
            {
                MethodInfo method = methods.Get(i);
                object[] objAttributes = method.GetCustomAttributes(typeof (Observer), false);

                //获取方法属性
                if (objAttributes.Length == 0)
                {
                    continue;
                }

                NotifyObserver temp = new NotifyObserver();
                temp.ModuleKey = key;
                temp.owner = ui;
                // The cast throws InvalidCastException if the delegate produced is not an
                // Action<GameEvent>.
                temp.Action = (Action<GameEvent>) method.ToDelegate(ui);

                // Observer allows multiple uses, so one method can be registered under several
                // types, all sharing this single NotifyObserver instance.
                foreach (var item in objAttributes)
                {
                    Observer notifyAttribute = (Observer) item;
                    _observerTable.Add(notifyAttribute.Type, temp, false);
                }
            }
            return true;
        }
        return false;
    }

    public void Unbind<T>(T ui)
    {
        string key = typeof (T).Name;
        List<GameLogType> notifyTypes = new List<GameLogType>(_observerTable.Keys);

        for (int i = 0, max = notifyTypes.Count; i < max; i++)
        {
            GameLogType gameLogType = notifyTypes.Get(i);
            List<NotifyObserver> observers = _observerTable.Get(gameLogType, null);
            // Matches on owner, so this removes observers added by either Bind overload.
            observers.RemoveAll(o => o.owner == (object) ui);
        }
        _addedListeners.RemoveAll(u => u == (object) ui);
    }

    public void NotifyAll(GameLogType notifyType, GameEvent e = null)
    {
        if (OnNotityAction != null)
        {
            OnNotityAction(notifyType);
        }

        List<NotifyObserver> list = new List<NotifyObserver>(_observerTable.Get(notifyType, new List<NotifyObserver>()));

        // Dispatch runs over a copy, so removing an observer during dispatch is safe.
        // Handler exceptions propagate here.
        for (int i = 0, max = list.Count; i < max; i++)
        {
            NotifyObserver value = list[i];
            if (value != null)
            {
                // A null event is replaced by a new empty GameEvent for each observer, so
                // observers never share that placeholder.
                value.Action(e ?? new GameEvent());
            }
        }
    }

    public bool HasObserver(GameLogType notifyType)
    {
        // A key whose list was emptied by Unbind still exists, and this reports false for it.
        List<NotifyObserver> list = _observerTable.Get(notifyType, new List<NotifyObserver>());
        return list.Count > 0;
    }

    public void Notify<T>(GameLogType notifyType, GameEvent e = null) where T : MonoBehaviour
    {
        List<NotifyObserver> list = new List<NotifyObserver>(_observerTable.Get(notifyType, new List<NotifyObserver>()));
        string key = typeof (T).Name;

        for (int i = 0, max = list.Count; i < max; i++)
        {
            NotifyObserver value = list.Get<NotifyObserver>(i);
            if (key != value.ModuleKey)
            {
                continue;
            }
            // Unlike NotifyAll, a throwing handler is ignored here and the remaining matching
            // observers still run.
            try
            {
                value.Action(e ?? new GameEvent());
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Notifies with one argument.
    /// </summary>
    public void NotifyAll<T>(GameLogType notifyType, T arg)
    {
        // The single argument becomes index 0 of the event's arguments.
        GameEvent e = new GameEvent();
        e.addArgs(arg);
        NotifyAll(notifyType, e);
    }
}
