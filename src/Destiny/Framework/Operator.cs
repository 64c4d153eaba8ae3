/*
 * Comparison kinds; Equal is 0, the default value of the enum.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public enum Operator
    {
        Equal,
        GreaterThan,
        LessThan,
        GreaterThanOrEqual,
        LessThanOrEqual
    }
}
