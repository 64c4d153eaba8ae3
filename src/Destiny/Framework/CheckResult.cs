/*
 * Three outcomes, NEEDUPDATE (0) to FAILURE (2), passed to CheckUpdateResult callbacks.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public enum CheckResult
    {
        NEEDUPDATE,
        NONEEDUPDATE,
        FAILURE
    }
}
