/*
 * Keeps a per-gamer block list in a lazily loaded static cache, persisted as JSON through
 * LocalStorage under the current gamer's ID. Every public call goes through Init, which reads
 * storage only while the cache is null, so later changes of gamer do not reload it. Entries are
 * matched by the string GUIDStr; the Guid field GamerID is rebuilt from it when loading. Changes
 * are written back only when the caller passes save as true.
 */
using Destiny.Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Destiny.Game
{
    public static class BlackListHelper
    {
        private static BlackList _blackList;

        public static BlackList blackList
        {
            get
            {
                if (_blackList == null)
                {
                    Init();
                }
                return _blackList;
            }
        }

        private static void ReadFromLocal()
        {
            // A null result means nothing was stored for this gamer, and an empty BlackList is
            // used instead.
            string json = (string)LocalStorage.Load<string>(LocalStorageType.BlackList, LocalCache.Gamer.GamerID);
            Debug.Log(json);
            if (json != null)
            {
                _blackList = JsonUtility.FromJson<BlackList>(json);
            }
            else
            {
                _blackList = new BlackList();
            }
            for (int i = 0; i < _blackList.datas.Count; i++)
            {
                // Entries with an empty GUIDStr are dropped; the index is stepped back so the
                // entry that shifts into the removed slot is still checked. Any other malformed
                // string makes the Guid constructor throw.
                if (_blackList.datas[i].GUIDStr == string.Empty)
                {
                    _blackList.datas.RemoveAt(i);
                    i--;
                }
                else
                {
                    _blackList.datas[i].GamerID = new System.Guid(_blackList.datas[i].GUIDStr);
                }
            }
        }

        public static void Add(GamerSimpleDisplay data, bool save = false)
        {
            Init();
            List<GamerSimpleDisplay> tmpList = _blackList.datas;
            for (int i = 0; i < tmpList.Count; i++)
            {
                // Comparison uses Guid.ToString, the lowercase hyphenated form; a gamer already
                // present is ignored, with no save and no notification.
                if (tmpList[i].GUIDStr == data.GamerID.ToString())
                {
                    return;
                }
            }
            // GUIDStr is set before adding, since it is the value that is serialized, compared and
            // used to rebuild GamerID on load.
            data.GUIDStr = data.GamerID.ToString();
            tmpList.Add(data);
            if (save)
            {
                Save();
            }
            ClientNotifier.GetInstance().NotifyAll(GameLogType.BlackListChanged_Client, null);
        }

        public static void Remove(string id, bool save = false)
        {
            Init();
            List<GamerSimpleDisplay> tmpList = _blackList.datas;
            for (int i = 0; i < tmpList.Count; i++)
            {
                // Only the first matching entry is removed, and unlike Add no change notification
                // is sent.
                if (tmpList[i].GUIDStr == id)
                {
                    tmpList.RemoveAt(i);
                    break;
                }
            }
            if (save)
            {
                Save();
            }
        }

        public static void Remove(GamerSimpleDisplay data, bool save = false)
        {
            Init();
            List<GamerSimpleDisplay> tmpList = _blackList.datas;
            for (int i = 0; i < tmpList.Count; i++)
            {
                if (tmpList[i].GUIDStr == data.GamerID.ToString())
                {
                    tmpList.RemoveAt(i);
                    break;
                }
            }
            if (save)
            {
                Save();
            }
        }

        public static bool Contains(string gamerID)
        {
            Init();
            List<GamerSimpleDisplay> tmpList = _blackList.datas;
            for (int i = 0; i < tmpList.Count; i++)
            {
                // The ID must be in the same string form as Guid.ToString for a match.
                if (tmpList[i].GUIDStr == gamerID)
                {
                    return true;
                }
            }
            return false;
        }

        private static void Init()
        {
            if (_blackList == null)
            {
                ReadFromLocal();
            }
        }

        private static void Save()
        {
            if (_blackList == null)
            {
                return;
            }
            string json = JsonUtility.ToJson(_blackList);
            LocalStorage.Save<string>(LocalStorageType.BlackList, json, LocalCache.Gamer.GamerID);
        }
    }

    /// <summary>
    /// Serializable wrapper so JsonUtility can write and read the entry list as an object field.
    /// </summary>
    [System.Serializable]
    public class BlackList
    {
        public List<GamerSimpleDisplay> datas = new List<GamerSimpleDisplay>();
    }
}
