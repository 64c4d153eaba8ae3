#region Using directives

using System.Collections.Generic;

using Destiny;
using Destiny.Framework;

using Destiny.Game;

#endregion

/// <summary>
/// Handlers for lottery replies: the gamer's lottery state, draws and big-reward exchanges.
/// </summary>
public static class LotteryDispatcher
{
    public static void Query(Message msg)
    {
        renewLotteryData(msg, 0);
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Obj: the items drawn, the renewed lottery state, the heroes drawn; Int: the lottery and the draw count.
    /// </summary>
    public static void LotteryDraw(Message msg)
    {
        List<Item> itemList = SerializationHelper.Deserialize<List<Item>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        renewLotteryData(msg, 1);
        List<int> heroList = SerializationHelper.Deserialize<List<int>>(CollectionHelper.Get<byte[]>(msg.Obj, 2));
        int lotteryID = CollectionHelper.Get<int>(msg.Int, 0);
        int times = CollectionHelper.Get<int>(msg.Int, 1);
        LotteryDisplay display = LocalCache.Gamer.LotteryData.DisplayList.Find(t => t.LotteryID == lotteryID);

        GameEvent param = new GameEvent();
        param.addArgs(itemList);
        param.addArgs(true);
        param.addArgs(lotteryID);
        param.addArgs(times);
        param.addArgs(display != null ? display.Type : LotteryType.Unknown);
        param.addArgs(heroList);
        MessageHelper.NotifyAll(msg, param);
    }

    /// <summary>
    /// Obj: the renewed lottery state; Int: the lottery whose big reward was taken.
    /// </summary>
    public static void LotteryExchange(Message msg)
    {
        renewLotteryData(msg, 0);
        GameEvent param = new GameEvent();
        param.addArgs(CollectionHelper.Get<int>(msg.Int, 0));
        MessageHelper.NotifyAll(msg, param);
    }

    private static void renewLotteryData(Message msg, int index)
    {
        GamerLotteryData data = SerializationHelper.Deserialize<GamerLotteryData>(CollectionHelper.Get<byte[]>(msg.Obj, index));
        data.HasData = true;
        LocalCache.Gamer.LotteryData = data;
    }
}
