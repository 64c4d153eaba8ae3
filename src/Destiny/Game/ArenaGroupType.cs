namespace Destiny.Game
{
    /// <summary>
    /// Normal is 0 and is the default group.
    /// </summary>
    public enum ArenaGroupType
    {
        Normal,
        Kingsman
    }
}
