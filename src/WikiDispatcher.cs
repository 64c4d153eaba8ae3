/*
 * Keeps LocalCache.Gamer.WikiList in step with the server: a query installs the full list, and a
 * change swaps in updated entries. Both handlers then notify listeners with the raw message.
 */
using Destiny.Framework;
using Destiny.Game;
using System.Collections.Generic;


public static class WikiDispatcher
{
    public static void WikiQuery(Message msg)
    {
        List<Wiki> list = SerializationHelper.Deserialize<List<Wiki>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        LocalCache.Gamer.WikiList = list;
        MessageHelper.NotifyAll(msg);
    }

    public static void WikiChange(Message msg)
    {
        Wiki wiki = SerializationHelper.Deserialize<Wiki>(CollectionHelper.Get<byte[]>(msg.Obj, 0));

        // A fresh list is built instead of editing in place. Every entry with the same HeroID is
        // replaced by the incoming object, so [A(1), B(2)] with an incoming B'(2) becomes [A, B'].
        // A hero not already in the list is not added.
        List<Wiki> list = new List<Wiki>();
        for (int i = 0, count = LocalCache.Gamer.WikiList.Count; i < count; ++i)
        {
            Wiki w = LocalCache.Gamer.WikiList[i];
            if (w.HeroID == wiki.HeroID)
                list.Add(wiki);
            else
                list.Add(w);
        }

        LocalCache.Gamer.WikiList = list;
        MessageHelper.NotifyAll(msg);
    }
}
