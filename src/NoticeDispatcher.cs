#region Using directives

using System.Collections.Generic;

using Destiny;
using Destiny.Framework;

using Destiny.Game;

#endregion

/// <summary>
/// Handlers for the server's notices (scrolling system notices), kept by NoticeManager.
/// </summary>
public static class NoticeDispatcher
{
    public static void NoticeQuery(Message msg)
    {
        NoticeManager.RenewAllNotice(SerializationHelper.Deserialize<List<GameNotice>>(CollectionHelper.Get<byte[]>(msg.Obj, 0)));
        MessageHelper.NotifyAll(msg);
    }

    public static void NoticeRenew(Message msg)
    {
        NoticeManager.AddNotice(SerializationHelper.Deserialize<GameNotice>(CollectionHelper.Get<byte[]>(msg.Obj, 0)));
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Str: the unique id of the notice to take down.
    /// </summary>
    public static void NoticeRemove(Message msg)
    {
        NoticeManager.RemoveNotice(CollectionHelper.Get<string>(msg.Str, 0));
        MessageHelper.NotifyAll(msg);
    }
}
