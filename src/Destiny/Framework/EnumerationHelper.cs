/*
 * Flag helpers for enums that convert both operands to int: Has tests for any shared bit (5 and 4
 * share 4), Add sets bits with OR, and Remove clears them with AND NOT.
 */
using System;
namespace Destiny.Framework
{
    public static class EnumerationHelper
    {
        public static bool Has<T>(this Enum type, T value)
        {
            return (Convert.ToInt32(type) & Convert.ToInt32(value)) != 0;
        }
        public static T Add<T>(this Enum type, T value)
        {
            return (T)(object)(Convert.ToInt32(type) | Convert.ToInt32(value));
        }
        public static T Remove<T>(this Enum type, T value)
        {
            return (T)(object)(Convert.ToInt32(type) & ~Convert.ToInt32(value));
        }
    }
}
