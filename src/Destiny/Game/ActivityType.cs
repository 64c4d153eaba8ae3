namespace Destiny.Game
{
    /// <summary>
    /// IDs of the special activities the town's buttons look up.
    /// </summary>
    public enum ActivityType
    {
        Christmas = 11,
        ChristmasActia2015 = 12
    }
}
