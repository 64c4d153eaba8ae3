/*
 * ScreenMap is 0, the default; TwoWall is 1.
 */
using UnityEngine;
namespace Destiny.Game
{
    public enum MapDataEnum
    {
        ScreenMap,
        TwoWall
    }
}
