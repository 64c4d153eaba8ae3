using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Handlers for money house replies: each keeps LocalCache.Gamer.MoneyHouseList and then tells the
/// money house screen, with the changed house's ID where one house changed.
/// </summary>
public static class MoneyHouseDispatcher
{
    public static void ListQuery(Message msg)
    {
        LocalCache.Gamer.MoneyHouseList = SerializationHelper.Deserialize<List<MoneyHouseData>>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// A house renewed or newly unlocked replaces the cached one of its ID, or joins the list.
    /// </summary>
    public static void Renew(Message msg)
    {
        MoneyHouseData house = SerializationHelper.Deserialize<MoneyHouseData>(CollectionHelper.Get<byte[]>(msg.Obj, 0));
        List<MoneyHouseData> houseList = LocalCache.Gamer.MoneyHouseList;
        houseList.RemoveAll(h => h.HouseID == house.HouseID);
        houseList.Add(house);
        GameEvent e = new GameEvent();
        e.addArgs(house.HouseID);
        MessageHelper.NotifyAll(msg, e);
    }
}
