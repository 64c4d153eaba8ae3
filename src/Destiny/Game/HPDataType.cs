/*
 * None is 0; NPC is 1 and Hero is 2.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum HPDataType
    {
        None,
        NPC,
        Hero
    }
}
