using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// What one battle effect did: which branch of the effect chain runs next, and on which units.
    /// </summary>
    public class BattleEffectResult
    {
        public BattleEffectResultMode ResultMode = BattleEffectResultMode.Next;

        /// <summary>
        /// The units the left branch works on; null keeps the effect's own targets.
        /// </summary>
        public List<MobController> LeftTargetList;

        /// <summary>
        /// The units the right branch works on; null keeps the effect's own targets.
        /// </summary>
        public List<MobController> RightTargetList;
    }
}
