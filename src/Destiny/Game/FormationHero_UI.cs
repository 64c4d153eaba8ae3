namespace Destiny.Game
{
    /// <summary>
    /// A hero as the formation shows it: the gamer's own or a hired one, with its state in the battle.
    /// </summary>
    public class FormationHero_UI
    {
        /// <summary>
        /// hero must not be null.
        /// </summary>
        public FormationHero_UI(Hero hero, ShadowHireType hireType)
        {
            Hero = hero;
            HireType = hireType;
        }

        public Hero Hero { get; set; }

        public ShadowHireType HireType { get; set; }

        public bool IsDead { get; set; }

        public bool IsLocked { get; set; }

        public bool IsHired { get { return HireType != ShadowHireType.None; } }

        public int HeroID { get { return Hero.HeroID; } }

        /// <summary>
        /// Tells an own hero from a hired one of the same hero: hire type * 1000 + hero id.
        /// </summary>
        public int FormatonHeroID { get { return (int)HireType * 1000 + HeroID; } }

        public int Level { get { return Hero.Level; } }

        public int StarLevel { get { return Hero.StarLevel; } }

        public int Fighting { get { return Hero.Fighting; } }

        public int FashionID { get { return Hero.FashionID; } }

        public MobSource Mob { get { return Hero.Mob; } }

        public BasicRoleSource BasicRole { get { return Hero.BasicRole; } }

        public FormationHero_UI Clone()
        {
            return (FormationHero_UI)MemberwiseClone();
        }

        public HeroSource Data { get { return Hero.Data; } }
    }
}
