/*
 * A frame number paired with a Vector4 color; both default to zero.
 */
using UnityEngine;

namespace Destiny.Game
{
    internal struct ColorConfig
    {
        public int Frame;
        public Vector4 Color;
    }
}
