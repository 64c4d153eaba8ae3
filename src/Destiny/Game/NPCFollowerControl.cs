using System.Collections.Generic;
using Destiny.Framework;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// The gamer's followers in a battle: NPCs met on the maps wait (by "entryMap_map") until
    /// invited; followers in the gamer's list walk behind the heroes.
    /// </summary>
    public class NPCFollowerControl
    {
        public static NPCFollowerControl Instance = new NPCFollowerControl();

        private readonly Dictionary<string, List<GameObject>> dictWaitFollower = new Dictionary<string, List<GameObject>>();
        private readonly Dictionary<int, NPCFollowerController> dictFollower = new Dictionary<int, NPCFollowerController>();

        public void AddWaitFollower(string key, GameObject follower)
        {
            List<GameObject> list;
            if (!dictWaitFollower.TryGetValue(key, out list))
            {
                list = new List<GameObject>();
                dictWaitFollower[key] = list;
            }
            list.Add(follower);
        }

        /// <summary>
        /// Creates the followers of the gamer's list behind the heroes; at a battle's start the
        /// followers of the last battle are gone, so all are made anew.
        /// </summary>
        public void InitFollower(bool battleStart)
        {
            if (battleStart)
            {
                // One made while this battle loaded (a follower query answered then) goes too.
                foreach (NPCFollowerController follower in dictFollower.Values)
                    if (follower != null) follower.Remove();
                dictFollower.Clear();
                dictWaitFollower.Clear();
            }
            ChangeFollowerState();
        }

        /// <summary>
        /// Brings the followers in line with the gamer's list: new ones come, dropped ones go.
        /// </summary>
        public void ChangeFollowerState()
        {
            List<int> list = LocalCache.Gamer.FollowerData.FollowerList;
            foreach (int followerID in new List<int>(dictFollower.Keys))
            {
                if (list.Contains(followerID)) continue;
                if (dictFollower[followerID] != null) dictFollower[followerID].Remove();
                dictFollower.Remove(followerID);
            }
            if (GameControl.Instance == null || GameControl.Instance.heroAnchor == null) return;
            Transform followed = GameControl.Instance.heroAnchor.transform;
            for (int i = 0; i < list.Count; i++)
            {
                if (dictFollower.ContainsKey(list[i])) continue;
                FollowerSource source = SourceCache<FollowerSource>.GetSource(list[i]);
                if (source == null) continue;
                NPCFollowerController follower = MobFactory.CreateUnit(source.MobID, "Follower" + list[i], followed.position, Vector3.zero, 1, 1,
                    AIEnum.NPCFollower, FacadeCategoryEnum.Neutral, Vector3.one * (source.ZoneScale > 0 ? source.ZoneScale : 1), BattleCache.GetInstance().curMapIndex, 0, 0) as NPCFollowerController;
                if (follower == null) continue;
                follower.SetSource(list[i], followed);
                dictFollower[list[i]] = follower;
            }
        }
    }
}
