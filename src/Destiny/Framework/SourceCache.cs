/*
 * Static in-memory store of ISource items, kept twice: in an ID-keyed dictionary for lookup and in
 * a list for enumeration. Each closed generic type T gets its own pair of static collections.
 * InitializeSourceTable merges a table in and rebuilds the list from it. AddSource, UpdateSource
 * and DeleteSource edit both collections together so that they match, and RemoveAll replaces both
 * with empty ones.
 */
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Framework
{
    public static class SourceCache<T> where T : ISource, new()
    {
        private static Dictionary<int, T> _sourceTable = new Dictionary<int, T>();
        private static List<T> _sourceList = new List<T>();

        public static T GetSource(int sourceID)
        {
            T t;
            // Unknown IDs give default(T), which is null when T is a class.
            if (!SourceCache<T>._sourceTable.TryGetValue(sourceID, out t))
            {
                return default(T);
            }
            return t;
        }

        public static T GetSourceByName(string sourceName)
        {
            T result;
            // A linear scan over a copy of the list, in which the first item whose name matches
            // wins.
            foreach (T current in SourceCache<T>.GetSourceList().ToList<T>())
            {
                if (current.SourceName == sourceName)
                {
                    result = current;
                    return result;
                }
            }
            result = default(T);
            return result;
        }

        public static List<T> GetSourceList()
        {
            // Returns the live internal list, not a copy, so a caller that changes it changes the
            // cache.
            return SourceCache<T>._sourceList;
        }

        public static List<T> GetSourceList(List<int> sourceIDList)
        {
            List<T> list = new List<T>();
            int i = 0;
            int count = sourceIDList.Count;
            while (i < count)
            {
                int sourceId = sourceIDList[i];
                T source = SourceCache<T>.GetSource(sourceId);
                // IDs that are not found are skipped, so the result can be shorter than the input.
                // Order follows the input, and a repeated ID is added once for each occurrence.
                if (source != null)
                {
                    list.Add(source);
                }
                i++;
            }
            return list;
        }

        public static void InitializeSourceTable(Dictionary<int, T> table)
        {
            foreach (KeyValuePair<int, T> current in table)
            {
                CollectionHelper.Renew(SourceCache<T>._sourceTable, current.Key, current.Value);
            }
            // The list is rebuilt from every table value, including entries present before this
            // call, so its order follows the dictionary's enumeration.
            SourceCache<T>._sourceList = SourceCache<T>._sourceTable.Values.ToList<T>();
        }

        public static T AddSource()
        {
            // For a reference type default(T) is null, so a new instance is made. For a value
            // type, default(T) is itself a usable instance.
            T t = ((default(T) == null)?(new T()):default(T));
            int sourceID;
            if (SourceCache<T>._sourceTable.Count > 0)
            {
                // The new ID is one more than the highest existing ID, so IDs 1, 4 and 7 give 8.
                // Gaps are not reused, and an empty table starts at 1.
                sourceID = SourceCache<T>._sourceTable.Values.Max((T s) => s.SourceID) + 1;
            }
            else
            {
                sourceID = 1;
            }
            t.SourceID = sourceID;
            CollectionHelper.Renew(SourceCache<T>._sourceTable, t.SourceID, t);
            SourceCache<T>._sourceList.Add(t);
            return t;
        }

        public static void UpdateSource(T t)
        {
            // An ID that is not already stored is ignored; this method never adds an item.
            if (!SourceCache<T>._sourceTable.ContainsKey(t.SourceID))
            {
                return;
            }
            SourceCache<T>._sourceTable[t.SourceID] = t;
            // The old list entry is removed and the replacement appended, so an updated item moves
            // to the end of the list.
            SourceCache<T>._sourceList.RemoveAll((T s) => s.SourceID == t.SourceID);
            SourceCache<T>._sourceList.Add(t);
        }

        public static void DeleteSource(int sourceID)
        {
            if (!SourceCache<T>._sourceTable.ContainsKey(sourceID))
            {
                return;
            }
            SourceCache<T>._sourceTable.Remove(sourceID);
            SourceCache<T>._sourceList.RemoveAll((T s) => s.SourceID == sourceID);
        }

        public static void RemoveAll()
        {
            // New instances are created, so a list returned earlier by GetSourceList keeps its old
            // contents.
            SourceCache<T>._sourceTable = new Dictionary<int, T>();
            SourceCache<T>._sourceList = new List<T>();
        }
    }
}
