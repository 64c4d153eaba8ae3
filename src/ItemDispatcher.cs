/*
 * Static handlers for item messages that change no cache. ItemUse and ItemForge notify listeners
 * with an empty GameEvent, so those listeners get only the message itself. ItemUseGain forwards
 * the two ints from Int[0] and Int[1] and the item list from Obj[0].
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

public class ItemDispatcher : MonoBehaviour
{

    public ItemDispatcher()
	{
	}
    public static void ItemUse(Destiny.Framework.Message msg)
    {
        int type = CollectionHelper.Get<int>(msg.Int, 0);
        int depend = CollectionHelper.Get<int>(msg.Int, 1);
        GameLogType logType = (GameLogType)msg.Type;
        GameEvent args = new GameEvent();
        MessageHelper.NotifyAll(msg, args);
    }

    public static void ItemForge( Destiny.Framework.Message msg )
    {
        Item itme = SerializationHelper.Deserialize<Item>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        GameLogType logType = (GameLogType)msg.Type;
        GameEvent args = new GameEvent();
        MessageHelper.NotifyAll(msg,args);
    }

    public static void ItemUseGain(Destiny.Framework.Message msg)
    {
        int type = CollectionHelper.Get<int>(msg.Int, 0);
        int depend = CollectionHelper.Get<int>(msg.Int, 1);
        List<Item> items = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        
        GameEvent args = new GameEvent();
        // Args are added in this order (type, depend, items), which is the order listeners read
        // them.
        args.addArgs(type);
        args.addArgs(depend);
        args.addArgs(items);
        MessageHelper.NotifyAll(msg, args);
    }
    
}
