/*
 * TOUCH is 0, the default; EnterBattle is last at 7.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattleEventEnum
    {
        TOUCH,
        DRAG,
        RELEASE,
        ATTACK,
        DIE,
        BULLET_HIT,
        DropItem,
        EnterBattle
    }
}
