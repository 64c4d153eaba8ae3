using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;
using Destiny.Game;

/// <summary>
/// Turns the academy's data into what its lists show.
/// </summary>
public static class AcademyUIHelper
{
    public static List<AcademyQueue_UI> ToQueueUIList(this List<AcademyQueueData> queueList)
    {
        return queueList.Select(q => new AcademyQueue_UI { QueueData = q, QueueSource = SourceCache<AcademySource>.GetSource(q.QueueID) }).ToList();
    }

    /// <summary>
    /// Queues the gamer does not have yet: their rows only.
    /// </summary>
    public static List<AcademyQueue_UI> ToQueueUIList(this List<AcademySource> sourceList)
    {
        return sourceList.Select(s => new AcademyQueue_UI { QueueSource = s }).ToList();
    }

    /// <summary>
    /// The stone fragments held, one group per rarity, lowest first.
    /// </summary>
    public static List<DecomposeStone_UI> ToDecomposeStone(List<StoneFragment> fragmentList)
    {
        return fragmentList.Where(f => f.Number > 0 && f.Data != null).GroupBy(f => f.Data.Rarity).OrderBy(g => g.Key)
            .Select(g => new DecomposeStone_UI { rarity = g.Key, stoneList = g.ToList() }).ToList();
    }

    /// <summary>
    /// The heroes whose wiki the gamer has.
    /// </summary>
    public static List<Hero_UI> GetHaveWikiHeroList()
    {
        return wikiHeroList(true);
    }

    public static List<Hero_UI> GetUnHaveWikiHeroList()
    {
        return wikiHeroList(false);
    }

    static List<Hero_UI> wikiHeroList(bool has)
    {
        return SourceCache<HeroSource>.GetSourceList()
            .Where(h => h.SourceVersion >= 0 && LocalCache.Gamer.HasWiki(h.HeroID) == has)
            .Select(h => new Hero_UI(h, HeroUIType.Wiki)).ToList();
    }
}
