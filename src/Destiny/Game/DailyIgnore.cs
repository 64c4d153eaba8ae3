namespace Destiny.Game
{
    /// <summary>
    /// The stored "don't show again today" choice of a notice.
    /// </summary>
    public enum DailyIgnore
    {
        Yes = 1
    }
}
