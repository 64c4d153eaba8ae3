using System.Reflection;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// A hero as a list item shows it: a copy of an owned hero, or of another gamer's shown hero, or only its source when not owned.
    /// </summary>
    public class Hero_UI : Hero
    {
        public Hero_UI(Hero hero, HeroUIType type)
        {
            Hero = hero;
            Renew();
            UIType = type;
        }

        /// <summary>
        /// The copy takes its hero's fields as they are now.
        /// </summary>
        public void Renew()
        {
            foreach (FieldInfo field in typeof(Hero).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(this, field.GetValue(Hero));
            }
        }

        public Hero_UI(HeroSource source, HeroUIType type)
        {
            HeroID = source.HeroID;
            StarLevel = source.InitialStarLevel;
            // Not owned: the detail shows the source's hero itself.
            Hero = this;
            UIType = type;
        }

        public Hero_UI(HeroDisplay display, HeroUIType type)
        {
            HeroID = display.HeroID;
            Level = display.Level;
            StarLevel = display.StarLevel;
            Fighting = display.Fighting;
            RoleID = display.RoleID;
            FashionID = display.FashionID;
            UIType = type;
        }

        public Hero_UI(BattleHeroInfo info, HeroUIType type)
        {
            HeroID = info.HeroID;
            Level = info.Level;
            Exp = info.Exp;
            Rank = info.Rank;
            StarLevel = info.Star;
            RoleID = info.RoleID;
            RoleLevel = info.RoleLevel;
            LifeChartLevel = info.LifeChartLevel;
            EquipList = info.EquipList;
            AbilityList = info.AbilityList;
            PositionList = info.EquipPositionList;
            UIType = type;
        }

        /// <summary>
        /// The gamer's own hero; for a hero not owned, the source's hero (this) or null.
        /// </summary>
        public Hero Hero { get; set; }

        public HeroUIType UIType { get; set; }

        public HeroSource HeroSource
        {
            get
            {
                return Data;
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
