namespace Destiny.Game
{
    /// <summary>
    /// BattleCache.TimeOutMode values: the drop-item rule sets 1, where turns count up and no countdown shows.
    /// </summary>
    public enum TimeOutMode
    {
        None,
        CounterTimeMode
    }
}
