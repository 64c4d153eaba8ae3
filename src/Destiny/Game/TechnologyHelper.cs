using System.Collections.Generic;
using System.Linq;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// Reads the gamer's technologies, buffs and research lines.
    /// </summary>
    public static class TechnologyHelper
    {
        /// <summary>
        /// The gamer's total buff of a type, 0 without one. Callers pass isDecrease for buffs that lower a cost; the value is the same.
        /// </summary>
        public static int GetTechBuffValue(LocalGamer gamer, TechnologyBuffType type, bool isDecrease = false)
        {
            return gamer.TechData.BuffList.Where(b => b.Type == type).Sum(b => b.Value);
        }

        public static bool HasBuff(TechnologyBuffType type, int value)
        {
            return GetTechBuffValue(LocalCache.Gamer, type) > value;
        }

        public static TechnologyProductLine GetTechProductLine(LocalGamer gamer, int order)
        {
            return gamer.TechData.ProductLineList.Find(t => t.Order == order);
        }

        public static TechnologyProductLine GetTechProductLine(LocalGamer gamer, TechnologyProductLineType type)
        {
            return gamer.TechData.ProductLineList.Find(t => t.Type == type);
        }

        public static bool CheckLineNormalIsBusy(GamerTechData data)
        {
            return data.ProductLineList.Has(t => t.Type == TechnologyProductLineType.Normal && t.IsBusy);
        }

        /// <summary>
        /// Whether the gamer has learned a level of the technology's root.
        /// </summary>
        public static bool HasBaseTechnology(GamerTechData data, int technologyID)
        {
            TechnologySource source = SourceCache<TechnologySource>.GetSource(technologyID);
            return source != null && data.TechList.Has(t => t.Data != null && t.Data.RootID == source.RootID);
        }

        /// <summary>
        /// One technology per root of the rank: the level learned when learned is asked and there is one, else the lowest level.
        /// </summary>
        public static List<TechnologySource> GetTechnologyListByRank(int rank, bool learned)
        {
            List<TechnologySource> result = new List<TechnologySource>();
            foreach (var root in SourceCache<TechnologySource>.GetSourceList().Where(t => t.Rank == rank).GroupBy(t => t.RootID))
            {
                TechnologySource own = learned ? root.Where(t => LocalCache.Gamer.TechData.TechList.Has(l => l.TechnologyID == t.TechnologyID)).OrderByDescending(t => t.Level).FirstOrDefault() : null;
                result.Add(own ?? root.OrderBy(t => t.Level).First());
            }
            return result;
        }

        /// <summary>
        /// At the daily renewal the gamer may reset the technologies again.
        /// </summary>
        public static void ResetTechnology(LocalGamer gamer)
        {
            gamer.TechData.HasReset = false;
        }
    }
}
