/*
 * Unknown is 0, so an unset Gender reads as Unknown.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
