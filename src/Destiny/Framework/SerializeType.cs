/*
 * Normal is 0, the default; the other three values name ISourceEntity forms.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public enum SerializeType
    {
        Normal,
        ISourceEntity,
        ISourceEntityList,
        ISourceBytes
    }
}
