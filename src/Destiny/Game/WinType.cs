namespace Destiny.Game
{
    /// <summary>
    /// BattleRuleManager.isWin while the battle has no result yet.
    /// </summary>
    public static class WinType
    {
        public const int NONE = 0;
        public const int Null = 0;
    }
}
