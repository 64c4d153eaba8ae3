namespace Destiny.Game
{
    /// <summary>
    /// BattleRuleManager.isWin while the battle goes on.
    /// </summary>
    public static class BattleCheckWin
    {
        public const int NOT_END = 0;
    }
}
