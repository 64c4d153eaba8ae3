/// <summary>
/// The tabs of the academy's hero list, by tab value.
/// </summary>
public enum HeroListContentType
{
    FreeRandom,
    HasHero,
    UnGetHero,
}
