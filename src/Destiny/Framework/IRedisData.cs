/*
 * Requires a settable string ID on each implementing type.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public interface IRedisData
    {
        string ID { get; set; }
    }
}
