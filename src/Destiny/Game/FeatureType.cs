/*
 * Unknown is 0; Handsome is 1 and Rich is 2.
 */
using UnityEngine;

namespace Destiny.Game
{
    public enum FeatureType
    {
        Unknown = 0,
        Handsome,
        Rich,
    }
}
