/*
 * Holds effects both as a list and as a dictionary with one effect per BattleTriggerType.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public interface IBattleEffectUser
    {
        List<BattleEffect> EffectList { get; set; }
        
        Dictionary<BattleTriggerType, BattleEffect> BattleEffectList { get; set; }

        char ModifierPrefix { get; }

        int ModifierID { get; }
    }
}
