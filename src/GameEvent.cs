/*
 * Carries positional arguments for notifications. The typed getters cast the stored object, so it
 * must be exactly that type: a boxed int read with GetFloat throws. Only GetBool tolerates an
 * index past the end, returning false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

//事件类
public class GameEvent
{
    private List<object> args;

    public GameEvent()
    {
        args = new List<object>();
    }

    public void addArgs(object arg)
    {
        args.Add(arg);
    }

    public object[] getArgs()
    {
        return args.ToArray();
    }

    public int GetInt(int index)
    {
        return (int) args.Get(index);
    }

    public float GetFloat(int index)
    {
        return (float) args.Get(index);
    }

    public string GetString(int index)
    {
        return args.Get(index).ToString();
    }

    public bool GetBool(int index)
    {
        if (args.Count <= index)
        {
            return false;
        }
        return (bool) args.Get(index);
    }

    public T GetObj<T>(int index)
    {
        return (T) args.Get(index);
    }
}
