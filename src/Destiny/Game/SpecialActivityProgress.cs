/*
 * Tracks one player's progress in a special activity: the activity's source ID, a list of
 * objective progress entries, a unique ID, a group number and a pause flag, all carried as
 * protobuf members. Data resolves the activity definition from the SpecialActivitySource cache.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Destiny.Framework;


namespace Destiny.Game
{
    /// <summary>
    /// 系统活动进度
    /// </summary>
    [ProtoContract]
    public class SpecialActivityProgress : IProgress
    {
        public SpecialActivityProgress()
        {
            ObjectiveList = new List<ProgressObjective>();
        }


        /// <summary>
        /// 活动编号
        /// </summary>
        [ProtoMember(1)]
        public int SourceID
        {
            get;
            set;
        }

        /// <summary>
        /// 目标列表
        /// </summary>
        [ProtoMember(2)]
        public List<ProgressObjective> ObjectiveList
        {
            get;
            set;
        }

        /// <summary>
        /// 唯一编号
        /// </summary>
        [ProtoMember(3)]
        public System.Guid UniqueID;

        /// <summary>
        /// 玩家所在的组(此字段从重GroupID改,用于记录玩家要领取奖励的RewardID)
        /// </summary>
        [ProtoMember(4)]
        public int Group;

        /// <summary>
        /// 系统活动是否暂停(玩家未激活活动可看,不可领)
        /// </summary>
        [ProtoMember(5)]
        public bool IsPause { get; set; }

        private SpecialActivitySource _specialActivity;
        public SpecialActivitySource Data
        {
            get
            {
                // The lookup runs on every read while SourceID is positive and overwrites the
                // cached field. With SourceID 0 or below it returns whatever was stored before,
                // which is null on a new object.
                if (SourceID > 0)
                {
                    _specialActivity = SourceCache<SpecialActivitySource>.GetSource(SourceID);
                }
                return _specialActivity;
            }
        }
    }
}
