/*
 * Keeps the gamer's academy queues in LocalCache in step with the configured academy sources.
 * Queues are looked up by ID, for reading, resetting or replacing them. Sources the gamer does not
 * yet own are split by required level into unlockable and locked lists, ordered by Order, which
 * AcademyUIHelper turns into UI items.
 */
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
    public static class AcademyHelper
    {
        /// <summary>
        /// This is a linear scan that returns the first queue with the ID, or null when none
        /// matches; Reset relies on that null.
        /// </summary>
        public static AcademyQueueData GetAcademyQueueDataByQueueID(this GamerAcademyData data, int queueID)
        {
            List<AcademyQueueData> QList = data.QueueList;
            int count = QList.Count;
            for(int i=0;i < count; i++)
            {
                if (QList[i].QueueID == queueID) {
                    return QList[i];
                }
            }
            return null;
        }

        public static void Reset(int queueID)
        {
            AcademyQueueData q = LocalCache.Gamer.AcademyData.GetAcademyQueueDataByQueueID(queueID);
            if (q != null) {
                // An unknown ID leaves the queues untouched. Setting FinishTime to
                // DateTime.MinValue makes the remaining time negative, so GetSpeedUpCost returns 0
                // for a reset queue.
                q.Status = AcademyQueueStatus.Idle;
                q.HeroID = 0;
                q.FinishTime = DateTime.MinValue;
                q.FragmentNumber = 0;
            }
        }

        public static void RefreshAcademyList(this List<AcademyQueueData> listData, AcademyQueueData data) {
            int count = 0;
            // A null update, or an ID that is not in the list, leaves the list unchanged; only the
            // first entry with the matching ID is replaced.
            if (data != null) {
                count = listData.Count;
                for (int i = 0; i < count; i++) {
                    if (listData[i].QueueID == data.QueueID) { 
                        listData[i] = data;
                        break;
                    }
                }
            }
        }

        private static bool HasAcademyQueue(int queueID)
        {
            return LocalCache.Gamer.AcademyData.QueueList.Has(t => t.QueueID == queueID);
        }

        public static List<AcademyQueue_UI> GetCanUnlockAcademy()
        {
            List<AcademyQueueData> list = new List<AcademyQueueData>();
            List<AcademySource> qList = SourceCache<AcademySource>.GetSourceList().OrderBy(t => t.Order).ToList();
            int count = qList.Count;
            for (int i = 0; i < count; i++) {
                AcademySource q = qList[i];
                if (HasAcademyQueue(q.AcademyQueneID)) {
                    continue;
                }
                // Sources already owned are skipped above. The boundary case goes here: a source
                // whose required level equals the gamer's level is unlockable, and
                // GetLockedAcademy uses the strict > test, so each unowned source ends up in
                // exactly one of the two lists.
                if (q.RequireGamerLevel <= LocalCache.Gamer.Level) {
                    // These entries carry only the queue ID and Unknown status before conversion.
                    list.Add(new AcademyQueueData() { QueueID = q.AcademyQueneID,Status = AcademyQueueStatus.Unknown});
                }
            }
            list = list.OrderBy(t => t.Data.Order).ToList();
            return AcademyUIHelper.ToQueueUIList(list);
        }

        public static List<AcademyQueue_UI> GetLockedAcademy()
        {
            List<AcademySource> list = new List<AcademySource>();
            List<AcademySource> qList = SourceCache<AcademySource>.GetSourceList().OrderBy(t => t.Order).ToList();
            int count = qList.Count;
            for (int i = 0; i < count; i++) {
                AcademySource q = qList[i];

                if (HasAcademyQueue(q.AcademyQueneID)) {
                    continue;
                }

                if (q.RequireGamerLevel > LocalCache.Gamer.Level) {
                    list.Add(q);
                }
            }
            list = list.OrderBy(t=>t.Order).ToList();
            return AcademyUIHelper.ToQueueUIList(list);
        }

        public static int GetSpeedUpCost(this AcademyQueueData queue)
        {
            // This is the number of seconds left until FinishTime. A finished queue costs 0, and
            // any unfinished queue costs a flat 200 however much time is left; for example, 5
            // seconds and 5 hours both give 200.
            double time = (queue.FinishTime - TimeHelper.Now).TotalSeconds;
            if (time < 0) {
                return 0;
            }
            return 200;
        }
    }
}
