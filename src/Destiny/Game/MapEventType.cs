/*
 * Story is 0, the default; Battle is 1.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum MapEventType
    {
        Story,
        Battle
    }
}
