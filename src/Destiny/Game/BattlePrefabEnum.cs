/*
 * RedRange is 0, the default, through GreenRangeAlpha at 4.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum BattlePrefabEnum
    {
        RedRange,
        WhiteRange,
        GreenRange,
        RedRangeAlpha,
        GreenRangeAlpha
    }
}
