/*
 * Normal is 0 and the default; Elite is 1.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum CopyType
    {
        Normal,
        Elite
    }
}
