namespace Destiny.Game
{
    /// <summary>
    /// Kinds of bullet BulletFactory makes (the bullet effect's first value).
    /// </summary>
    public static class BulletID
    {
        public const int common = 1;
        public const int lightning = 2;
        public const int noTarget = 3;
        public const int curve = 4;
        public const int return1 = 5;
        public const int path = 6;
        public const int upDown = 7;
        public const int collider = 8;
        public const int multiEffect = 9;
        public const int noCloseTarget = 10;
        public const int multiEffectAndAttack = 11;
    }
}
