/*
 * Tracks a player's progress on one quest. The protobuf form carries the quest's SourceID, its
 * progress objectives and a pause flag. Data fetches the quest definition from SourceCache on
 * every access. Completion, lock state and the status pair are derived from these, while
 * QuestStatus, ZoneNumber and FooterString are plain fields outside the serialized message.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
using ProtoBuf;
using UnityEngine;

namespace Destiny.Game
{
    [ProtoContract]
    public class QuestProgress : IProgress
    {
        public QuestStatus QuestStatus;
        /// <summary>
        /// ObjectiveList starts empty, so Status reads 0 until objectives are added.
        /// </summary>
        public QuestProgress()
        {
            this.ObjectiveList = new List<ProgressObjective>();
        }

        [ProtoMember(1)]
        public int SourceID { get; set; }

        [ProtoMember(2)]
        public List<ProgressObjective> ObjectiveList { get; set; }

        /// <summary>
        /// 是否暂停
        /// </summary>
        [ProtoMember(3)]
        public bool IsPause { get; set; }

        public QuestSource Data
        {
            get { return SourceCache<QuestSource>.GetSource(SourceID); }
        }

        public bool HasComplete
        {
            get
            {
                // Works from the progress objectives only, unlike IsCompleteIgnoreObj, which reads
                // QuestStatus alone, so the two can disagree.
                return !ObjectiveList.Has(o => !o.IsComplete);
            }
        }

        /// <summary>
        /// 未解锁
        /// </summary>
        public bool IsLocked
        {
            get
            {
                // Example: with RequireLevel 20 and the player at level 19 the quest is locked; at
                // level 20 it unlocks.
                return this.Data.RequireLevel > LocalCache.Gamer.Level;
            }
        }

        /// <summary>
        /// 任务目标进度上限
        /// </summary>
        public int MaxStatus
        {
            get 
            { 
                // Only the first objective counts: the cap comes from the definition's first
                // objective and Status from the first progress objective. So 3 of 5 reads as
                // Status 3 and MaxStatus 5, and with no objectives each side is 0.
                return this.Data.ObjectiveList.Count > 0 
                    ? this.Data.ObjectiveList.Get(0).MaxStatus 
                    : 0; 
            }
        }

        /// <summary>
        /// 任务目标进度
        /// </summary>
        public int Status
        {
            get
            {
                if (ObjectiveList.Count > 0)
                {
                    return ObjectiveList.Get(0).Status;
                }

                return 0;
            }
        }

        /// <summary>
        /// Complete by its status, whatever its objectives say.
        /// </summary>
        public bool IsCompleteIgnoreObj()
        {
            return QuestStatus == QuestStatus.Complete;
        }

        public bool IsActive
        {
            get { return !IsPause; }
        }

        /// <summary>
        /// The number of the zone the quest leads to, shown in its footer.
        /// </summary>
        public string ZoneNumber;
        public string FooterString;

        /// <summary>
        /// Returns ZoneNumber as it stands.
        /// </summary>
        public string GetFooter()
        {
            return ZoneNumber;
        }
    }
}
