/*
 * Caches loaded resources per T in a static dictionary keyed by path, with one DontDestroyOnLoad
 * root transform per closed generic type. Initialize must be given a positive maximum before
 * SaveModel accepts anything. SaveModel parks GameObjects inactive under the root and evicts
 * low-use entries once the count reaches the maximum. GetGameObject and GetObject raise UseTimes,
 * which drives eviction. Paths marked do-not-remove are never evicted, and an entry still flagged
 * IsNew is passed over until it has been skipped 50 times.
 */
using UnityEngine;
using System.Collections.Generic;

//物件池处理
public class BaseResourceObject
{
    /// <summary>
    /// Reset to 0 by SaveModel and incremented on each retrieval. The entry with the lowest value
    /// is evicted first.
    /// </summary>
    public int UseTimes = 0;
    public GameObject GoRes;
    public Object ObjRes;
    /// <summary>
    /// Counts the eviction scans that passed over this entry while it was still new.
    /// </summary>
    public int TryRemoveTimes = 0;
    /// <summary>
    /// Compared by RemoveByGroup and GetObjectPathListByGroup.
    /// </summary>
    public int Group = 0;
    /// <summary>
    /// Cleared by the first GetGameObject call (not by GetObject) or after 50 skipped scans.
    /// </summary>
    public bool IsNew = true;
}

namespace Destiny.Framework
{
    /// <summary>
    /// Each closed generic type gets its own static table, root and maximum.
    /// </summary>
    public static class ObjectPool<T> where T : BaseResourceObject, new()
    {
        //最大缓存数量
        static int maxNumber = 0;

        public static Transform tranObjectPool;

        private static Dictionary<string, T> dictModelTable = new Dictionary<string, T>(); //模型数据表

        //不允许被刪除的項目
        private static List<string> listDontRemoveList = new List<string>();

        //缓存加载
        public static void Initialize(int nMaxNumber)
        {
            // Only the first call sets maxNumber and creates the root. Later calls keep the first
            // maximum and just empty the pool.
            if (tranObjectPool == null)
            {
                maxNumber = nMaxNumber;

                GameObject objMainCacheNode = new GameObject("ObjectPool_" + typeof (T));
                tranObjectPool = objMainCacheNode.transform;

                //設置為不會被Destroy
                GameObject.DontDestroyOnLoad(objMainCacheNode);
            }
            else
            {
                RemoveAll();
            }
        }

        public static bool CacheOpen()
        {
            // Stays false until Initialize receives a positive value, so SaveModel rejects
            // everything before that.
            return (maxNumber > 0);
        }

        public static bool SaveModel(string strPath, T obj, bool bDontRemove = false, bool checkModel = false)
        {
            if (!CacheOpen())
            {
                return false;
            }

            if (string.IsNullOrEmpty(strPath))
            {
                return false;
            }

            if (checkModel && strPath.IndexOf("EmptyUnit") >= 0)
            {
                return false;
            }

            // A duplicate path keeps the existing entry, and the new obj is neither reparented nor
            // deactivated.
            if (dictModelTable.ContainsKey(strPath))
            {
                return false;
            }

            // Eviction runs before insertion. Example: with max 3 and 3 entries, it removes one to
            // reach 2, and the insert brings the count back to 3.
            TryRemoveMinUseResource(0);

            if (obj.GoRes != null)
            {
                GameObject goNew = obj.GoRes;
                // The cached object becomes an inactive template under the pool root.
                goNew.transform.parent = tranObjectPool;
                goNew.SetActive(false);
            }

            obj.UseTimes = 0;
            dictModelTable.Renew<string, T>(strPath, obj);

            if (bDontRemove && !listDontRemoveList.Contains(strPath))
            {
                listDontRemoveList.Add(strPath);
            }

            return (true);
        }

        /// <summary>
        ///获取实例化之后的对象
        /// </summary>
        /// <param name="strPath">模型地址</param>
        /// <param name="createNew">是否进行实例化</param>
        /// <param name="position">对象位置</param>
        public static GameObject GetGameObject(string strPath, bool createNew = true, Vector3 position = new Vector3())
        {
            if (string.IsNullOrEmpty(strPath))
            {
                return null;
            }
            if (!dictModelTable.ContainsKey(strPath))
            {
                return null;
            }
            if (dictModelTable[strPath].GoRes == null)
            {
                return null;
            }

            // Counted even when createNew is false.
            dictModelTable[strPath].UseTimes++;
            dictModelTable[strPath].IsNew = false;

            var obj = dictModelTable[strPath].GoRes;
            // With createNew false the caller receives the inactive template itself, which
            // RemoveModel or eviction later destroys.
            if (createNew)
            {
                // The copy is placed at position with identity rotation. The template stays
                // inactive, so the copy is activated explicitly.
                obj = GameObject.Instantiate(dictModelTable[strPath].GoRes, position, Quaternion.identity) as GameObject;
                if (position != default(Vector3))
                {
                    obj.transform.position = position;
                }
                obj.SetActive(true);
            }
            return obj;
        }

        /// <summary>
        /// 获取加载的Object对象
        /// </summary>
        public static Object GetObject(string strPath)
        {
            if (string.IsNullOrEmpty(strPath))
            {
                return null;
            }
            if (!dictModelTable.ContainsKey(strPath))
            {
                return null;
            }

            dictModelTable[strPath].UseTimes++;

            return dictModelTable[strPath].ObjRes;
        }

        public static void RemoveModel(string strPath)
        {
            if (dictModelTable.ContainsKey(strPath))
            {
                // Destroys the cached GameObject before dropping the entry. An unknown path still
                // gets removed from the do-not-remove list.
                ClearModel(dictModelTable[strPath]);
                dictModelTable[strPath] = null;
                dictModelTable.Remove(strPath);
            }

            listDontRemoveList.Remove(strPath);
        }

        private static void ClearModel(T t)
        {
            if (t.GoRes != null)
            {
                GameObject.Destroy(t.GoRes);
                t.GoRes = null;
            }

            t.ObjRes = null;
        }

        public static void RemoveAll()
        {
            foreach (var kvp in dictModelTable)
            {
                ClearModel(kvp.Value);
            }

            dictModelTable.Clear();
            listDontRemoveList.Clear();
        }

        public static void RemoveByGroup(int group)
        {
            List<string> list = new List<string>();

            foreach (var item in dictModelTable)
            {
                if (item.Value.Group == group)
                {
                    list.Add(item.Key);
                    ClearModel(item.Value);
                }
            }
            for (int i = 0, max = list.Count; i < max; i++)
            {
                dictModelTable.Remove(list[i]);
                listDontRemoveList.Remove(list[i]);
            }
            // Unloads assets that are no longer referenced after the group's entries are
            // destroyed.
            Resources.UnloadUnusedAssets();
        }

        public static List<string> GetObjectPathListByGroup(int group)
        {
            List<string> list = new List<string>();

            foreach (var item in dictModelTable)
            {
                if (item.Value.Group == group)
                {
                    list.Add(item.Key);
                }
            }
            return list;
        }

        private static void TryRemoveMinUseResource(int group = 0)
        {
            if (dictModelTable.Count < maxNumber)
            {
                return;
            }

            while (dictModelTable.Count >= maxNumber)
            {
                // An entry becomes a candidate only if its UseTimes is below this starting value.
                int min = 999;
                string toRemove = string.Empty;

                foreach (var kvp in dictModelTable)
                {
                    if (listDontRemoveList.Contains(kvp.Key))
                    {
                        continue;
                    }

                    // The comparison is strict, so on a tie the entry enumerated first stays
                    // chosen.
                    if (kvp.Value.UseTimes < min)
                    {
                        // A new entry that would be the minimum is skipped and counted instead. On
                        // its 50th such scan it loses IsNew and can be chosen.
                        if (kvp.Value.IsNew)
                        {
                            kvp.Value.TryRemoveTimes++;
                            if (kvp.Value.TryRemoveTimes < 50)
                            {
                                continue;
                            }
                            else
                            {
                                kvp.Value.IsNew = false;
                            }
                        }
                        min = kvp.Value.UseTimes;
                        toRemove = kvp.Key;
                    }
                }

                // If no entry qualifies, eviction stops and the count may stay at or above the
                // maximum.
                if (toRemove == string.Empty)
                {
                    break;
                }

                RemoveModel(toRemove);
            }
        }
    }
}
