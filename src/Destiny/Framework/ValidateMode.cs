/*
 * None (0) is the default; Exception and WriteLog are 1 and 2.
 */
using System;
using UnityEngine;

namespace Destiny.Framework
{
    public enum ValidateMode
    {
        None,
        Exception,
        WriteLog
    }
}
