/*
 * One hero slot in a group selection; with no hero the slot is locked and its fighting value reads
 * as 0.
 */
using Destiny.Framework;

namespace Destiny.Game
{
    public class GroupHero_UI
    {
        public bool IsLocked
        {
            get { return Hero == null; }
        }

        public Hero Hero;

        public bool IsUsed;
        
		
		public int Fighting
        {
            get
            {
                if (Hero == null)
                    return 0;
                return Hero.Fighting;
            }
        }

        public HeroSource HeroData;
    }
}
