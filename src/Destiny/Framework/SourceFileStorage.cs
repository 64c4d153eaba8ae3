/*
 * Unknown is 0, so unset storage reads as Unknown, not Excel.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public enum SourceFileStorage
    {
        Unknown,
        Excel,
        ProtoFile
    }
}
