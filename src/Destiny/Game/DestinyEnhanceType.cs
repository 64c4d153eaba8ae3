namespace Destiny.Game
{
    /// <summary>
    /// What a destiny enhance raises, by the name the ability tables give it.
    /// </summary>
    public enum DestinyEnhanceType
    {
        Unknown,
        DamageUpPercent,
        DamageUpPercentByDamageType,
        HealUpPercent,
        RangePercent,
        SummonItemDuration,
        SummonMobDuration,
    }
}
