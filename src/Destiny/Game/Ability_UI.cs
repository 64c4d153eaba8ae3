/*
 * Wraps either a learned spell-book ability or an innate role ability, plus the owning hero and
 * the required role, into one object the UI reads. The constructor copies release level, learn
 * type and order from whichever source is present. When a hero is given, it also stores that
 * hero's level cap, derived from the local gamer's level. The read-only properties resolve ID,
 * level, max state and config data on every access, preferring the book Ability over the
 * RoleAbility.
 */
namespace Destiny.Game
{
    /// <summary>
    /// UI显示数据
    /// </summary>
    public class Ability_UI
    {
        public Ability_UI(Ability ability, RoleAbility roleAbility = null, Hero hero = null, RoleSource requireRole = null)
        {
            Ability = ability;
            RoleAbility = roleAbility;
            Hero = hero;
            RequireRole = requireRole;

            if (roleAbility != null)
            {
                ReleaseLevel = roleAbility.ReleaseLevel;
            }
            // Learn type follows the book ability when present; only a role-only entry is marked
            // Born, and with neither source it keeps the enum's default value.
            if (ability != null)
            {
                LearnType = ability.LearnType;
            }
            else if (roleAbility != null)
            {
                //如果是天生技能，没有法术书
                LearnType = AbilityLearnType.Born;
            }
            if (roleAbility != null)
            {
                Order = roleAbility.Order;
            }
            // Writes the cap onto the passed Hero object itself, so every holder of that object
            // sees the new MaxLevel.
            if (hero != null)
                Hero.MaxLevel = hero.GetMaxLevel(LocalCache.Gamer.Level);
        }


        /// <summary>
        /// 法术书法术
        /// </summary>
        public Ability Ability { get; set; }

        /// <summary>
        /// 天生法术
        /// </summary>
        public RoleAbility RoleAbility { get; set; }

        public Hero Hero { get; set; }

        public bool BActive { get; set; }

        public int AbilityID
        {
            get 
            {
                // The book ability wins over the role ability; 0 means neither is set.
                if (Ability != null)
                {
                    return Ability.AbilityID;
                }
                if (RoleAbility != null)
                {
                    return RoleAbility.AbilityID;
                }
                return 0;
            }
        }

        public int Level
        {
            get
            {
                // Only a book ability carries a level; innate or empty entries report 1.
                if (Ability != null)
                {
                    return Ability.Level;
                }
                if (RoleAbility != null)
                {
                    return 1;
                }
                return 1;
            }
        }

        /// <summary>
        /// 释放等级
        /// </summary>
        public int ReleaseLevel;

        public bool IsMax
        {
            get
            {
                if (LearnType == AbilityLearnType.Born)
                {
                    // With no hero the cap is 0, so a Born ability always counts as maxed (level 1
                    // >= 0).
                    int maxLevel = (Hero == null ? 0 : HeroHelper.GetMaxAbilityLevel(Hero, AbilityID, LearnType));
                    return Level >= maxLevel;
                }
                else if (LearnType == AbilityLearnType.Book)
                {
                    // A book ability counts as maxed when the table lookup for its config ID
                    // yields null; learn types other than Born and Book are never maxed.
                    return Destiny.Framework.CollectionHelper.Get<int, AbilitySource>(LocalCache.HeroBookAbilityTable, Data.AbilityID, null) == null;
                }
                return false;
            }
        }

        public AbilityLearnType LearnType;

        public bool HasLearned
        {
            get
            {
                return Ability != null;
            }
        }

        public RoleSource RequireRole;

        public int Order;

        public AbilitySource Data
        {
            get
            {
                // Looked up from the source cache on every access, not stored.
                return Destiny.Framework.SourceCache<AbilitySource>.GetSource(AbilityID);
            }
        }
    }
}
