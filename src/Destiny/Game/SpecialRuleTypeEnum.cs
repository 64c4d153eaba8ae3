namespace Destiny.Game
{
    /// <summary>
    /// Kinds of special win rule a battle shows progress for.
    /// </summary>
    public enum SpecialRuleTypeEnum
    {
        SpecialRule,
        KillOrientRule,
        TimeCountRule
    }
}
