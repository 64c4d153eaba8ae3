using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// A hero as a list item shows it: an owned hero, or only its source when not owned.
    /// </summary>
    public class Hero_UI
    {
        public Hero_UI(Hero hero, HeroUIType type)
        {
            HeroID = hero.HeroID;
            Hero = hero;
            UIType = type;
        }

        public Hero_UI(HeroSource source, HeroUIType type)
        {
            HeroID = source.HeroID;
            UIType = type;
        }

        public int HeroID { get; set; }

        /// <summary>
        /// Null when the gamer does not own the hero.
        /// </summary>
        public Hero Hero { get; set; }

        public HeroUIType UIType { get; set; }

        public HeroSource Data
        {
            get
            {
                return SourceCache<HeroSource>.GetSource(HeroID);
            }
        }

        public HeroSource HeroSource
        {
            get
            {
                return Data;
            }
        }

        public MobSource Mob
        {
            get
            {
                return Hero != null ? Hero.Mob : (Data == null ? null : Data.MobData);
            }
        }

        public int Level
        {
            get
            {
                return Hero == null ? 0 : Hero.Level;
            }
        }

        public int StarLevel
        {
            get
            {
                return Hero != null ? Hero.StarLevel : (Data == null ? 0 : Data.InitialStarLevel);
            }
        }

        public int FashionID
        {
            get
            {
                return Hero == null ? 0 : Hero.FashionID;
            }
        }

        /// <summary>
        /// The hero's fragments the gamer holds.
        /// </summary>
        public int HasFragmentNumber
        {
            get
            {
                return Data == null ? 0 : LocalCache.Gamer.ItemList.GetItemNumber(Data.FragmentItemID);
            }
        }

        /// <summary>
        /// Fragments still missing to recruit the hero, never below zero.
        /// </summary>
        public int StillNeedFragNum
        {
            get
            {
                return Data == null ? 0 : System.Math.Max(0, Data.FragmentItemNumber - HasFragmentNumber);
            }
        }
    }
}
