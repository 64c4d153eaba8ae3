/*
 * Move is 0, the default, through FinalAbility at 5.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleRecordType
    {
        Move,
        Dialogue,
        CastSkill,
        PetMove,
        Destiny,
        FinalAbility,
    }
}
