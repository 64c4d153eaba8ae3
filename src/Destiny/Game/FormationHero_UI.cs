using System.Reflection;

namespace Destiny.Game
{
    /// <summary>
    /// A hero as the formation shows it: a copy of the gamer's own or a hired one, with its state in the battle.
    /// </summary>
    public class FormationHero_UI : Hero
    {
        public FormationHero_UI(Hero hero, ShadowHireType hireType)
        {
            foreach (FieldInfo field in typeof(Hero).GetFields())
            {
                field.SetValue(this, field.GetValue(hero));
            }
            HireType = hireType;
        }

        /// <summary>
        /// A secret realm hero: shown as the display has it, dead when its HP is gone.
        /// </summary>
        public FormationHero_UI(HPHero hero, HeroDisplay display)
        {
            HeroID = hero.HeroID;
            Level = display.Level;
            StarLevel = display.StarLevel;
            Fighting = display.Fighting;
            RoleID = display.RoleID;
            FashionID = display.FashionID;
            IsDead = hero.HPRatio <= 0;
        }

        public ShadowHireType HireType { get; set; }

        public bool IsDead { get; set; }

        public bool IsLocked { get; set; }

        public bool IsHired { get { return HireType != ShadowHireType.None; } }

        /// <summary>
        /// Tells an own hero from a hired one of the same hero: hire type * 1000 + hero id.
        /// </summary>
        public int FormatonHeroID { get { return (int)HireType * 1000 + HeroID; } }

        public FormationHero_UI Clone()
        {
            return (FormationHero_UI)MemberwiseClone();
        }
    }
}
