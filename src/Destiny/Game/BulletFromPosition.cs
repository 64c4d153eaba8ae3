namespace Destiny.Game
{
    /// <summary>
    /// Where a bullet starts: the unit itself (0), its fire point, or its shield child "S".
    /// </summary>
    public static class BulletFromPosition
    {
        public const int bullet = 1;
        public const int shield = 2;
    }
}
