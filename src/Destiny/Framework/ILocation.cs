/*
 * Integer X and Y coordinates, both readable and writable by callers.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public interface ILocation
    {
        int X { get; set; }
        int Y { get; set; }
    }
}
