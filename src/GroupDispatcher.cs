using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Handlers for the hero groups' replies (分组数据).
/// </summary>
public static class GroupDispatcher
{
    /// <summary>
    /// Obj 0: a renewed group, kept as the gamer section keeps it.
    /// </summary>
    public static void GroupRenew(Message msg)
    {
        GamerDispatcher.GroupRenew(msg);
    }

    /// <summary>
    /// Int 0: the highest level a group can reach now.
    /// </summary>
    public static void GroupMaxLevelRenew(Message msg)
    {
        GlobalVar.MaxGroupLevel = CollectionHelper.Get<int>(msg.Int, 0);
        MessageHelper.NotifyAll(msg);
    }

    /// <summary>
    /// Nothing is cached for these; observers hear of them.
    /// </summary>
    public static void GroupFightingChange(Message msg)
    {
        MessageHelper.NotifyAll(msg);
    }

    public static void GroupReset(Message msg)
    {
        MessageHelper.NotifyAll(msg);
    }
}
