/*
 * Callback that receives a CheckResult value together with a string named xmlName.
 */
using UnityEngine;

namespace Destiny.Framework
{
    public delegate void CheckUpdateResult(CheckResult result, string xmlName);
}
