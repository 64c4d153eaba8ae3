/*
 * Runs configured explore entries, each tied to an ExploreType, through handlers that open town
 * windows, load a zone map or send a follower invite. ProcessExplore walks the entry list and
 * skips entries of other types unless isAll is set. It looks up optional per-entry strings in
 * dictParams by ExploreID, calls the matching handler and ORs the results. Each handler except the
 * ChooseDialogue case starts with the same two exits. They return true without acting when
 * BattleCache reports CanTalkToQuestBoard as false, and likewise when justCheck is set. Handlers
 * read the current town from BattleCache and player data from LocalCache.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
using System;
using System.Linq;
using Destiny;
using UnityEngine.SceneManagement;
using Destiny.Mijing;


namespace Destiny.Game
{
    public class ExploreManager
    {
        /// <summary>
        /// Returns true when at least one processed entry's case reported success. Every handler
        /// shown returns true on every path that does not throw, so the result is true whenever any
        /// entry passes the type filter and has a handled type. It is false for an empty list or
        /// when nothing matched. When justCheck is false, every matching entry runs, not just the
        /// first.
        /// </summary>
        public static bool ProcessExplore(List<ExploreSource> listExplore, bool justCheck, ExploreType type, bool isAll = false, Dictionary<int, List<string>> dictParams = null, string triggerParam = "", MobController npc = null)
        {
            bool bResult = false;

            int len = listExplore.Count;
            for (int i = 0; i < len; i++)
            {
                // With isAll set, the type argument is ignored and all entries are dispatched by
                // their own Type.
                if (!isAll && listExplore[i].Type != type)
                {
                    continue;
                }

                List<string> listParam = null;
                // A missing ExploreID key leaves listParam null; GetWanted, Teleporter and
                // Follower then return without acting.
                if (dictParams != null && dictParams.ContainsKey(listExplore[i].ExploreID))
                {
                    listParam = dictParams[listExplore[i].ExploreID];
                }

                switch (listExplore[i].Type)
                {
                    case ExploreType.GetQuest:
                        if (GetQuest(listExplore[i].Value, justCheck))
                        {
                            bResult = true;
                        }
                        break;
                    case ExploreType.GetSecretLand:
                        if (GetSecretLand(justCheck, listExplore[i].Value))
                        {
                            bResult = true;
                        }
                        break;
                    case ExploreType.ChooseDialogue:
                        // ChooseDialogue counts as handled with no action and without the
                        // CanTalkToQuestBoard gate, so it reports true even when the board is
                        // unavailable.
                        bResult = true;
                        break;
                    case ExploreType.GetCopy:
                        if (GetCopy(justCheck, listExplore[i].Value))
                        {
                            bResult = true;
                        }
                        break;
                    case ExploreType.NPCShop:
                        if (OpenNPCShop(listExplore[i].Value, justCheck))
                        {
                            bResult = true;
                        }
                        break;
                    case ExploreType.GoodsShop:
                        if (OpenGoodsShop(listExplore[i].Value, justCheck))
                        {
                            bResult = true;
                        }
                        break;
                    case ExploreType.CreateTeam:
                        if (CreateTeam(listExplore[i].Value, justCheck))
                        {
                            bResult = true;
                        }
                        break;
                    case ExploreType.GetMijing:
                        if (GetMijing(justCheck, listExplore[i].Value))
                        {
                            bResult = true;
                        }
                        break;
                    case ExploreType.GetWanted:
                        if (GetWanted(justCheck, listExplore[i].Value, listParam))
                        {
                            bResult = true;
                        }
                        break;
                    case ExploreType.Teleporter:
                        if (Teleporter(justCheck, listExplore[i].Value, listParam, triggerParam))
                        {
                            bResult = true;
                        }
                        break;
                    case ExploreType.Follower:
                        if (Follower(justCheck, listParam, npc))
                        {
                            bResult = true;
                        }
                        break;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Opens the dungeon window for the current town, using the first list value read as a
        /// SecretLandType through GetEnum.
        /// </summary>
        static bool GetSecretLand(bool justCheck, List<string> list)
        {
            // An unavailable board still returns true, so the entry counts as handled while
            // nothing opens; the handlers below begin with the same gate.
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }

            // Without TownInfo nothing opens, but the method still returns true.
            if (BattleCache.GetInstance().TownInfo != null)
            {
                SecretLandType type = list.GetEnum<SecretLandType>(0);
                int townID = BattleCache.GetInstance().TownInfo.TownID;
                WindowManager.OpenDungeion(townID, type);
            }

            return true;
        }



        static bool GetMijing(bool justCheck, List<string> list)
        {
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }
            if (BattleCache.GetInstance().TownInfo != null)
            {
                // Uses the current town's slot info. A Close door needs a MiJingKey item in the
                // inventory: without one the text for key "T0026" is shown, with one the key
                // window opens. An Open or ReOpen door opens the detail window only once StartTime
                // has passed and the player's level is at least RequireLevel; otherwise nothing is
                // shown. Other statuses and a null info do nothing.
                MiJingSlotInfo info = Destiny.Mijing.MijingHelper.GetTownMiJingInfo(BattleCache.GetInstance().TownInfo.TownID);
                if (info != null)
                {
                    if (info.Status == MiJingDoorInfoStatus.Close)
                    {
                        bool bHasKey = LocalCache.Gamer.ItemList.Has(i => i.Data.Type == ItemType.MiJingKey);
                        if (bHasKey == false)
                        {
                            UIManager.ShowMessage(TextLocation.GetText("T0026"), false);
                        }
                        else
                        {
                            WindowManager.OpenWindow(WindowType.SecretlandUseKey, false, info);
                        }
                    }
                    else if (info.Status == MiJingDoorInfoStatus.Open || info.Status == MiJingDoorInfoStatus.ReOpen)
                    {
                        if (TimeHelper.IsTimeOut(info.StartTime) && info.RequireLevel <= LocalCache.Gamer.Level)
                        {
                            WindowManager.OpenWindow(WindowType.SecretLandDetail, false, info);
                        }
                    }
                }
            }

            return true;
        }
        static bool GetWanted(bool justCheck, List<string> list, List<string> listParam)
        {
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }

            // listParam must hold at least three entries: npc id, wanted id and battle map name,
            // as in ["4", "9", "m1"].
            if (listParam == null || listParam.Count <= 2)
            {
                return true;
            }

            if (BattleCache.GetInstance().TownInfo != null)
            {
                // int.Parse throws a FormatException if the first two entries are not integers.
                int npcID = int.Parse(listParam[0]);
                int wantedID = int.Parse(listParam[1]);
                string battleMap = listParam[2];

                // The battle map is stored in BattleCache before the detail window is opened with
                // the two ids.
                BattleCache.GetInstance().RecordBattleMap = battleMap;
                WindowManager.OpenWindow(WindowType.WantedDetail, false, npcID, wantedID);
            }

            return true;
        }
        static bool Teleporter(bool justCheck, List<string> list, List<string> listParam, string triggerParam)
        {
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }

            // listParam must be exactly one string listing destinations separated by ';', each
            // written as "mapId|startPoint".
            if (listParam == null || listParam.Count != 1)
            {
                return true;
            }

            if (BattleCache.GetInstance().TownInfo == null)
            {
                return true;
            }

            string teleporterInfoList = listParam[0];
            string[] teleporterPartArray = teleporterInfoList.Split(';');
            int idx;
            // triggerParam picks the destination by index. A non-numeric or out-of-range value
            // returns without loading anything.
            if (!int.TryParse(triggerParam, out idx) || idx < 0 || idx >= teleporterPartArray.Length)
            {
                return true;
            }
            // For "5|A;7|B" and triggerParam "1" the part is "7|B", giving toMapID 7 and start
            // "B". Each part needs both fields, or the indexing and int.Parse below throw.
            string[] teleporterInfo = teleporterPartArray[idx].Split('|');
            int toMapID = int.Parse(teleporterInfo[0]);
            string start = teleporterInfo[1];
            // The zone statics are set first, and then the map load is started.
            ZoneController.LastZoneID = -1;
            ZoneController.NextTransportPos = start;
            LoadManager.LoadZoneMap(toMapID, false);

            return true;
        }
        static bool Follower(bool justCheck, List<string> listParam, MobController npc)
        {
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }

            // listParam must be exactly one entry, the npc id, which int.Parse converts before the
            // invite is sent.
            if (listParam == null || listParam.Count != 1)
            {
                return true;
            }

            if (BattleCache.GetInstance().TownInfo == null)
            {
                return true;
            }

            int npcID = int.Parse(listParam[0]);
            BattleMessageControl.GetInstance().SendInviteFollower(npcID);

            return true;
        }

        static bool GetCopy(bool justCheck, List<string> list)
        {
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }

            if (BattleCache.GetInstance().TownInfo != null)
            {
                // The copy id is read from the list through GetInt(0, 1) and passed to the Copy
                // window.
                int copyID = list.GetInt(0, 1);
                WindowManager.OpenWindow(WindowType.Copy, false, copyID);
            }
            return true;
        }

        static bool CreateTeam(List<string> list, bool justCheck)
        {
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }

            // The name window opens only for an existing gamer whose GamerID differs from the
            // empty Guid's string form and whose HasCreated flag is false.
            if (LocalCache.Gamer != null)
            {
                if (LocalCache.Gamer.GamerID != Guid.Empty.ToString() && LocalCache.Gamer.HasCreated == false)
                {
                    WindowManager.OpenWindow(WindowType.ChangeName, true);
                }
            }



            return true;
        }
        static bool GetQuest(List<string> list, bool justCheck)
        {
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }
            // Unlike CreateTeam, this reads LocalCache.Gamer without a null check. The quest
            // window needs a created character and a current town, whose id it receives.
            if (LocalCache.Gamer.HasCreated && BattleCache.GetInstance().TownInfo != null)
            {
                int townID = BattleCache.GetInstance().TownInfo.TownID;
                WindowManager.OpenWindow(WindowType.DramaQuest, true, townID);
            }
            return true;
        }

        static bool OpenNPCShop(List<string> list, bool justCheck)
        {
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }

            if (BattleCache.GetInstance().TownInfo != null)
            {
                // Same shape as OpenGoodsShop: the id read through GetInt(0, 1) goes to the
                // NPCShop window.
                int npcShopId = list.GetInt(0, 1);
                WindowManager.OpenWindow(WindowType.NPCShop, false, npcShopId);
            }
            return true;
        }
        static bool OpenGoodsShop(List<string> list, bool justCheck)
        {
            if (BattleCache.GetInstance().CanTalkToQuestBoard == false)
            {
                return true;
            }

            if (justCheck)
            {
                return true;
            }
            if (BattleCache.GetInstance().TownInfo != null)
            {
                // The id goes to the GoodsShop window rather than the NPCShop window.
                int npcShopId = list.GetInt(0, 1);
                WindowManager.OpenWindow(WindowType.GoodsShop, false, npcShopId);

            }
            return true;
        }
    }
}
