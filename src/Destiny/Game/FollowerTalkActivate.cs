namespace Destiny.Game
{
    /// <summary>
    /// The altar a follower's line waits for; such a line is said only after the gamer's biography passes it.
    /// </summary>
    public enum FollowerTalkActivate
    {
        None = 0,
        光明祭坛 = 1,
        黑暗祭坛 = 2,
    }
}
