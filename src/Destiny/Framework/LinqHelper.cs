using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
namespace Destiny.Framework
{
    /// <summary>
    /// Reads typed values out of the split string fields of tables and messages by position (the
    /// default when the position is missing or does not parse), and picks or cuts lists.
    /// </summary>
    public static class LinqHelper
    {
        public static string GetString(this IList<string> list, int index, string defaultValue = "")
        {
            string value = list.Get(index);
            return value == null ? defaultValue : value;
        }

        public static int GetInt(this IList<string> list, int index, int defaultValue = 0)
        {
            int value;
            return int.TryParse(list.Get(index), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static float GetFloat(this IList<string> list, int index, float defaultValue = 0)
        {
            float value;
            return float.TryParse(list.Get(index), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        public static double GetDouble(this IList<string> list, int index, double defaultValue = 0)
        {
            double value;
            return double.TryParse(list.Get(index), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        /// <summary>
        /// "true"/"false", or a number that is true when not 0.
        /// </summary>
        public static bool GetBool(this IList<string> list, int index, bool defaultValue = false)
        {
            string text = list.Get(index);
            bool value;
            if (bool.TryParse(text, out value))
            {
                return value;
            }
            int number;
            return int.TryParse(text, out number) ? number != 0 : defaultValue;
        }

        /// <summary>
        /// A member name or its number.
        /// </summary>
        public static T GetEnum<T>(this IList<string> list, int index) where T : struct
        {
            T value;
            return Enum.TryParse(list.Get(index), true, out value) ? value : default(T);
        }

        public static Guid GetGuid(this IList<string> list, int index)
        {
            Guid value;
            return Guid.TryParse(list.Get(index), out value) ? value : Guid.Empty;
        }

        public static List<int> GetListInt(this IList<string> list, int index, string separator = ",")
        {
            return GetListInt(list.Get(index), separator);
        }

        public static List<int> GetListInt(string text, string separator)
        {
            string[] values = StringHelper.SplitTrim(text, separator);
            return Enumerable.Range(0, values.Length).Select(i => values.GetInt(i)).ToList();
        }

        public static int ToInt(this Enum value)
        {
            return Convert.ToInt32(value);
        }

        public static int ToInt(this double value)
        {
            return (int)value;
        }

        public static int ToInt(this int value)
        {
            return value;
        }

        /// <summary>
        /// The number the text holds, 0 when it holds none.
        /// </summary>
        public static int ToInt(this string text)
        {
            int value;
            return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static T Random<T>(this IEnumerable<T> list)
        {
            return Random(list, item => true);
        }

        /// <summary>
        /// One of the items that match, or the default when none does.
        /// </summary>
        public static T Random<T>(this IEnumerable<T> list, Func<T, bool> predicate)
        {
            List<T> matches = list == null ? new List<T>() : list.Where(predicate).ToList();
            return matches.Count == 0 ? default(T) : matches[MathHelper.GetRandom(0, matches.Count)];
        }

        public static T As<T>(this object value) where T : class
        {
            return value as T;
        }

        /// <summary>
        /// Cuts the list into pieces of at most size items, in order.
        /// </summary>
        public static List<List<T>> Splice<T>(this List<T> list, int size)
        {
            List<List<T>> pieces = new List<List<T>>();
            for (int i = 0; i < list.Count; i += size)
            {
                pieces.Add(list.GetRange(i, Math.Min(size, list.Count - i)));
            }
            return pieces;
        }

        /// <summary>
        /// A delegate of the method bound to target, typed after the method's own signature
        /// (a void method of one GameEvent gives an Action&lt;GameEvent&gt;).
        /// </summary>
        public static Delegate ToDelegate(this MethodInfo method, object target)
        {
            List<Type> types = method.GetParameters().Select(p => p.ParameterType).ToList();
            types.Add(method.ReturnType);
            return Delegate.CreateDelegate(Expression.GetDelegateType(types.ToArray()), target, method);
        }

        public static int ToInt(this bool value)
        {
            return value ? 1 : 0;
        }

        public static byte ToByte(this Enum value)
        {
            return Convert.ToByte(value);
        }

        public static int ToInt(this float value)
        {
            return (int)value;
        }
    }
}
