namespace Destiny.Game
{
    /// <summary>
    /// How hard an opponent of the void tower is.
    /// </summary>
    public enum VoidTestOpponentType
    {
        Easy,
        Normal,
        Hard
    }
}
