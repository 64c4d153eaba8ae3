/// <summary>
/// The arena rank lists the ArenaRankQuery request asks for: the arena's, and the deep (glory) arena's.
/// </summary>
public enum ArenaWeiType
{
    Arena = 0,
    Deep = 1,
}
