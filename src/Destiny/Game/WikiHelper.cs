using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// Sorting comparers and lookup helpers for the hero encyclopedia entries of the local player.
    /// </summary>
    public static class WikiHelper
    {
        /// <summary>
        /// Entries sort by level from highest to lowest, and ties sort by hero ID from lowest to
        /// highest. Equal IDs return 0.
        /// </summary>
        public static int SortWikiOrderByLevel(Wiki a, Wiki b)
        {
            if (a.WikiLevel > b.WikiLevel)
                return -1;
            if (a.WikiLevel < b.WikiLevel)
                return 1;

            if (a.HeroID < b.HeroID)
                return -1;
            else if (a.HeroID > b.HeroID)
                return 1;
            else
                return 0;
        }
        
        /// <summary>
        /// Sorts by ascending hero ID. Two equal IDs compare as 0.
        /// </summary>
        public static int SortWikiOrderByHeroID(Wiki a, Wiki b)
        {
            if (a.HeroID < b.HeroID)
                return -1;
            else if (a.HeroID > b.HeroID)
                return 1;
            else
                return 0;
        }

        public static bool HasWiki(this LocalGamer gamer, int heroID)
        {
            return CollectionHelper.Has<Wiki>(gamer.WikiList , t => t.HeroID == heroID);
        }

        /// <summary>
        /// True when the hero appears in the player's academy free hero list.
        /// </summary>
        public static bool IsFreeWiki(this LocalGamer gamer,int heroID)
        {
            return CollectionHelper.Has<int>(gamer.AcademyFreeHeroList, t => t == heroID);
        }

        public static bool IsWikiActive(this LocalGamer gamer, int heroID)
        {
            return true;
        }
    }
}
