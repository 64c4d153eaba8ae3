namespace Destiny.Game
{
    /// <summary>
    /// Positions of the arguments of a game event.
    /// </summary>
    public enum ParamType
    {
        VIPExp
    }
}
