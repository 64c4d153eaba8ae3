/*
 * Two explicit values: None (0), the default, and Dead (1).
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum EffectType
    {
        None = 0,
        Dead = 1
    }
}
