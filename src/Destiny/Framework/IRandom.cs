/*
 * Carries one integer Chance; this interface sets no range on it.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public interface IRandom
    {
        int Chance { get; set; }
    }
}
