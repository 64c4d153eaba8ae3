using System;
using System.Collections.Generic;
using System.Linq;
namespace Destiny.Framework
{
    /// <summary>
    /// Safe positional and keyed reads and small updates of lists and tables: a read past the end
    /// or of a missing key gives the default instead of throwing.
    /// </summary>
    public static class CollectionHelper
    {
        public static T Get<T>(this IList<T> list, int index)
        {
            return Get(list, index, default(T));
        }

        public static T Get<T>(this IList<T> list, int index, T defaultValue)
        {
            if (list == null || index < 0 || index >= list.Count)
            {
                return defaultValue;
            }
            return list[index];
        }

        public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> table, TKey key)
        {
            return Get(table, key, default(TValue));
        }

        public static TValue Get<TKey, TValue>(this IDictionary<TKey, TValue> table, TKey key, TValue defaultValue)
        {
            TValue value;
            if (table == null || key == null || !table.TryGetValue(key, out value))
            {
                return defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Sets the item at index; with expand, a short list is first filled up with fill.
        /// </summary>
        public static void Set<T>(this IList<T> list, int index, T value, T fill = default(T), bool expand = true)
        {
            if (index < 0)
            {
                return;
            }
            while (expand && list.Count < index)
            {
                list.Add(fill);
            }
            if (index < list.Count)
            {
                list[index] = value;
            }
            else if (expand)
            {
                list.Add(value);
            }
        }

        public static void Set<TKey, TValue>(this IDictionary<TKey, TValue> table, TKey key, TValue value)
        {
            table[key] = value;
        }

        /// <summary>
        /// Sets the value of key, adding it when absent.
        /// </summary>
        public static void Renew<TKey, TValue>(this IDictionary<TKey, TValue> table, TKey key, TValue value)
        {
            table[key] = value;
        }

        /// <summary>
        /// Replaces the item equal to value, or adds value when the list holds none.
        /// </summary>
        public static void Renew<T>(this IList<T> list, T value)
        {
            int index = list.IndexOf(value);
            if (index >= 0)
            {
                list[index] = value;
            }
            else
            {
                list.Add(value);
            }
        }

        /// <summary>
        /// Adds key with value when the table does not hold key yet; an existing value is kept.
        /// </summary>
        public static bool Add<TKey, TValue>(this IDictionary<TKey, TValue> table, TKey key, TValue value)
        {
            if (table.ContainsKey(key))
            {
                return false;
            }
            table.Add(key, value);
            return true;
        }

        /// <summary>
        /// Adds value to the list kept under key, making the list when absent; with distinct, a
        /// value the list already holds is not added again.
        /// </summary>
        public static void Add<TKey, TValue>(this IDictionary<TKey, List<TValue>> table, TKey key, TValue value, bool distinct = false)
        {
            List<TValue> list;
            if (!table.TryGetValue(key, out list) || list == null)
            {
                list = new List<TValue>();
                table[key] = list;
            }
            if (!distinct || !list.Contains(value))
            {
                list.Add(value);
            }
        }

        public static bool Has<T>(this IEnumerable<T> list, Func<T, bool> predicate)
        {
            return list != null && list.Any(predicate);
        }

        public static void Increase<TKey>(this IDictionary<TKey, int> table, TKey key, int amount)
        {
            table[key] = Get(table, key) + amount;
        }

        public static bool TryRemove<TKey, TValue>(this IDictionary<TKey, TValue> table, TKey key)
        {
            return table != null && key != null && table.Remove(key);
        }

        private static readonly Random shuffleRandom = new Random();

        /// <summary>
        /// A copy of the list in random order.
        /// </summary>
        public static List<T> Shuffle<T>(this List<T> list)
        {
            return list.OrderBy(t => shuffleRandom.Next()).ToList();
        }

        /// <summary>
        /// A copy of the list in the order the random source gives, the same for the same seed.
        /// </summary>
        public static List<T> Shuffle<T>(this List<T> list, Random random)
        {
            return list.OrderBy(t => random.Next()).ToList();
        }
    }
}
