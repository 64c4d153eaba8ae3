namespace Destiny.Game
{
    /// <summary>
    /// Levels of the month card: silver is the first card.
    /// </summary>
    public enum VIPLevel
    {
        Silver = 1
    }
}
