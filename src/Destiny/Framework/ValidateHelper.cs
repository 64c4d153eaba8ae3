/*
 * Runs the given predicate and returns its result unchanged.
 */
using System;
using ProtoBuf;
using UnityEngine;

namespace Destiny.Framework
{
    public static class ValidateHelper
    {
        public static bool Validate(Func<bool> func)
        {
            return func();
        }
    }
}
