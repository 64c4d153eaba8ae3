namespace Destiny.Game
{
    /// <summary>
    /// Positions of the arguments of the online reward event (items, values, get count).
    /// </summary>
    public static class LocalKey
    {
        public const int Value = 2;
    }
}
