/*
 * Keeps a static registry of wanted entries, built from the gamer's cached wanted groups and
 * indexed both by wanted ID and by town ID. Once the game finishes loading, Update spawns an enemy
 * unit for each entry in the current town whose position tag maps to a step on the current map.
 * WantedAdd and WantedRemove keep both dictionaries in step and spawn or kill the matching unit.
 * The dictionaries are static, so they outlive this component until Clear resets them.
 */
using Destiny.Framework;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    public class WantedData
    {
        public int WantedID;
        public Rarity Rarity;
        public int MobID;
        public int TownID;
        public string TownPositionTag;
        public bool HasWin;
    }

    public class WantedControl : MonoBehaviour
    {
        /// <summary>
        /// Maps a town ID to the wanted IDs placed in that town. It is created and nulled together
        /// with dictWantedIDToData, so the two are either both null or both present.
        /// </summary>
        static Dictionary<int, List<int>> dictTownIDToWantedID;
        static Dictionary<int, WantedData> dictWantedIDToData;
        /// <summary>
        /// Reset to false at the start of every CreateWanted pass and set true as soon as
        /// CreateWantedUnit spawns a unit.
        /// </summary>
        public static bool HasWantedUnit = false;

        /// <summary>
        /// 0 means a spawn pass is pending for the next loaded Update, and -1 means idle.
        /// RefreshWanted sets it back to 0.
        /// </summary>
        int state = 0;

        void Awake()
        {
            ClientNotifier.GetInstance().Bind<WantedControl>(this);
            // InitData builds only when the data dictionary is null, so a later instance reuses
            // the existing registry unless Clear ran first.
            InitData();

            state = 0;
            HasWantedUnit = false;
        }

        void OnDestroy()
        {
            ClientNotifier.GetInstance().Unbind<WantedControl>(this);
        }

        void Update()
        {
            if (!GameControl.Instance.LoadFinished)
            {
                return;
            }
            switch (state)
            {
                case 0:
                    CreateWanted();
                    // Setting -1 makes the spawn pass run once per Awake or RefreshWanted instead
                    // of on every frame.
                    this.state = -1;
                    break;
            }
        }


        /// <summary>
        /// After Clear, WantedAdd and WantedRemove do nothing until an Awake rebuilds the
        /// dictionaries from the cache.
        /// </summary>
        public static void Clear()
        {
            if (dictTownIDToWantedID != null)
            {
                dictTownIDToWantedID.Clear();
                dictTownIDToWantedID = null;
            }
            if (dictWantedIDToData != null)
            {
                dictWantedIDToData.Clear();
                dictWantedIDToData = null;
            }
        }

        private void InitData()
        {
            if (dictWantedIDToData == null)
            {
                // If there are no groups or no NPCs, both dictionaries stay null. CreateWanted
                // then spawns nothing and WantedAdd is ignored.
                List<WantedNpcGroup> groups = LocalCache.Gamer.WantedData.GroupList;
                for (int i = 0, len = groups.Count; i < len; i++)
                {
                    for (int j = 0, jlen = groups[i].NpcList.Count; j < jlen; j++)
                    {
                        NewWantedData(groups[i].Rarity, groups[i].NpcList[j]);
                    }
                }
            }
        }

        private static WantedData NewWantedData(Rarity rarity, WantedNpc npc)
        {
            WantedData data = new WantedData();
            data.WantedID = npc.WantedID;
            data.Rarity = rarity;
            data.TownID = npc.TownID;
            data.TownPositionTag = npc.TownPositionTag;
            data.MobID = npc.WantedData.MobID;
            data.HasWin = npc.HasWin;
            // The dictionaries are created lazily on the first entry, which is why an empty cache
            // leaves them null.
            if (dictWantedIDToData == null)
            {
                dictWantedIDToData = new Dictionary<int, WantedData>();
                dictTownIDToWantedID = new Dictionary<int, List<int>>();
            }
            CollectionHelper.Add(dictWantedIDToData, data.WantedID, data);
            dictTownIDToWantedID.Add(data.TownID, data.WantedID, false);
            return data;
        }

        /// <summary>
        /// 悬赏变化
        /// </summary>
        public void RefreshWanted()
        {
            this.state = 0;
        }

        private void CreateWanted()
        {
            HasWantedUnit = false;
            if (BattleCache.GetInstance().TownInfo == null)
            {
                return;
            }
            if (dictTownIDToWantedID == null)
            {
                return;
            }

            // A town with no wanted entries returns null, so nothing is spawned there.
            List<int> list = dictTownIDToWantedID.Get(BattleCache.GetInstance().TownInfo.TownID, null);
            if (list == null)
            {
                return;
            }
            for (int i = 0, len = list.Count; i < len; i++)
            {
                // IDs with no data entry are skipped, not treated as errors.
                WantedData wantedData = dictWantedIDToData.Get(list[i], null);
                if (wantedData == null)
                {
                    continue;
                }
                CreateWantedUnitInPos(wantedData);
            }
        }

        public void CreateWantedUnitInPos(WantedData data)
        {
            if (BattleCache.GetInstance().TownInfo == null)
            {
                return;
            }
            // Needed because WantedAdd may pass an entry for any town, not just the one currently
            // loaded.
            if (data.TownID != BattleCache.GetInstance().TownInfo.TownID)
            {
                return;
            }
            string tag = data.TownPositionTag;

            // A position tag with no matching wanted step gets no unit.
            Step step = StoryPreManager.DictTagToWantedStep.Get(tag, null);
            if (step == null)
            {
                return;
            }
            CreateWantedUnit(step, data.MobID, (int)data.Rarity, data.WantedID);
        }

        private void CreateWantedUnit(Step step, int mobID, int rarity, int wantedid)
        {
            // The step data is read by position: 0 is the unit name, 1 is the position tag, 2 is
            // the AI type, 3 is the map index (default 0), and 4 is the tag name forwarded to the
            // explore setup.
            List<string> listData = step.ListData;
            int mapIndex = listData.GetInt(3, 0);
            // A unit is spawned only when its step belongs to the map currently shown.
            if (mapIndex != BattleCache.GetInstance().curMapIndex) return;
            string name = listData.GetString(0, string.Empty);
            string posTag = listData.GetString(1, string.Empty);
            AIEnum ai = listData.GetEnum<AIEnum>(2);
            string tagName = listData.GetString(4, string.Empty);
            TransformData data = UnitContainer.Instance.GetPosition(posTag, mapIndex, true);
            Vector3 pos = data.Position;
            Vector3 angle = data.EulerAngles;
            Vector3 scale = data.Scale;

            BaseController npcMob = MobFactory.CreateUnit(mobID, name, pos, angle, 1, 1, ai, FacadeCategoryEnum.Enemy, scale, mapIndex, 0, 0);
            NPCExploreController npc = npcMob as NPCExploreController;
            if (npc != null)
            {
                // Rarity and wanted ID are passed as strings, for example rarity 2 and ID 105
                // become "2" and "105", followed by the tag name.
                npc.SetExplore(NPCExploreEnum.Wanted, new string[] { rarity.ToString(), wantedid.ToString(), tagName });
            }
            HasWantedUnit = true;
        }

        public static void WantedRemove(int wantedID)
        {
            if (dictWantedIDToData == null)
            {
                return;
            }
            WantedData wantedData = null;
            if (dictWantedIDToData.ContainsKey(wantedID))
            {
                wantedData = dictWantedIDToData[wantedID];
                dictWantedIDToData.Remove(wantedID);
            }
            // The ID is stripped from every town list, so stale references are dropped even when
            // no data entry existed.
            foreach (var item in dictTownIDToWantedID)
            {
                item.Value.Remove(wantedID);
            }
            if (wantedData == null)
            {
                return;
            }

            if (GameControl.Instance != null && StoryPreManager.DictTagToWantedStep != null)
            {
                if (BattleCache.GetInstance().TownInfo == null)
                {
                    return;
                }
                if (wantedData.TownID != BattleCache.GetInstance().TownInfo.TownID)
                {
                    return;
                }
                string tag = wantedData.TownPositionTag;
                // Only units in the current town can be present. The first controller whose mob ID
                // matches is killed, and the rest are left.
                List<MobController> controllerList = UnitContainer.Instance.GetControllerByMobIDTag(wantedData.MobID, tag);
                if (controllerList != null)
                {
                    for (int i = 0, len = controllerList.Count; i < len; i++)
                    {
                        if (controllerList[i].MobModel.mobID == wantedData.MobID)
                        {
                            controllerList[i].Die(false, false);
                            break;
                        }
                    }
                }
            }
        }

        public static void WantedAdd(Rarity rarity, WantedNpc npc)
        {
            if (dictWantedIDToData == null)
            {
                return;
            }
            // Removing first makes a repeated ID replace the old entry and kill its unit instead
            // of adding a duplicate.
            WantedRemove(npc.WantedID);

            WantedData wantedData = NewWantedData(rarity, npc);

            if (GameControl.Instance != null && StoryPreManager.DictTagToWantedStep != null && GameControl.Instance.WantedController != null)
            {
                // The unit appears at once through the scene's controller instead of waiting for a
                // RefreshWanted pass.
                GameControl.Instance.WantedController.CreateWantedUnitInPos(wantedData);
            }
        }
    }
}
