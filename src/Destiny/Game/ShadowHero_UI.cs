/*
 * Represents one shadow hero slot for a basic role, gated by a technology buff type.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class ShadowHero_UI
    {
        public BasicRoleType Type;

        public BasicRoleSource BasicRole;

        public ShadowHero ShadowHero;

        public bool IsLocked
        {
            // A slot whose BuffType is Unknown is never locked; any other slot is locked while no
            // shadow hero is assigned.
            get{ return ShadowHero == null  && BuffType != TechnologyBuffType.Unknown; }
        }

        public TechnologyBuffType BuffType;

        public bool CanSet
        {
            get{
                // Unknown needs no buff; every other type needs TechnologyHelper to report that
                // buff.
                return BuffType == TechnologyBuffType.Unknown || TechnologyHelper.HasBuff(BuffType,0);
            }
        }
		
		public TechnologySource TechData { get{return ShadowHeroHelper.GetTechnologyByBuff(BuffType);} }
    }
}
