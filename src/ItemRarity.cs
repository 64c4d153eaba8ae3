/// <summary>
/// Item rarities by the colour their frame shows.
/// </summary>
public static class ItemRarity
{
    public const Rarity Blue = Rarity.Rare;
    public const Rarity Gold = Rarity.Legendary;
}
