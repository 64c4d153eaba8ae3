/*
 * Physical is 0, the default; the nine elements are 1 to 9 and God is 10.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum DamageType
    {
        Physical,
        Fire,
        Ice,
        Lightning,
        Storm,
        Earth,
        Light,
        Darkness,
        Toxic,
        Mystique,
        God
    }
}
