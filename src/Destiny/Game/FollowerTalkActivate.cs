namespace Destiny.Game
{
    /// <summary>
    /// The story point after which a follower's line may be said.
    /// </summary>
    public enum FollowerTalkActivate
    {
        None,
        光明祭坛,
        黑暗祭坛
    }
}
