/*
 * Replaces LocalCache.ClosedWindowList with the list built by LinqHelper.GetListInt from msg.Str
 * index 0 and a comma separator, and sends no notification.
 */
using Destiny.Framework;

public class WindowDispatcher
{
    public WindowDispatcher()
    {

    }

    public static void WindowCloseReceive(Message msg)
    {
        LocalCache.ClosedWindowList = LinqHelper.GetListInt(msg.Str, 0, ",");
    }
}
