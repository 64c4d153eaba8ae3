using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Handler for the map chest reply: listeners get the ID of the chest whose reward was taken.
/// </summary>
public static class MapChestDispatcher
{
    public static void GetMapChestReward(Message msg)
    {
        int chestID = CollectionHelper.Get<int>(msg.Int, 0);
        BattleManager.MapChestRewarded(chestID);
        GameEvent e = new GameEvent();
        e.addArgs(chestID);
        MessageHelper.NotifyAll(msg, e);
    }
}
