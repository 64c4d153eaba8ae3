namespace Destiny.Game
{
    /// <summary>
    /// None is 0 and means no astrology data.
    /// </summary>
    public enum AstrologyType
    {
        None,
        Source,
        Server
    }
}
