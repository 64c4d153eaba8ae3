/*
 * Holds serializable world-quest progress: objectives, challenge limits, hero, role and gender
 * requirements, and rewards. The quest and copy source rows are looked up from SourceCache on
 * access. SourceID and IsPause have no tags, so they are not kept through serialization.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Destiny.Game
{
    [ProtoContract]
    public class WorldQuest : IProgress
    {
        [ProtoMember(1)]
        public int QuestID { get; set; }
        [ProtoMember(2)]
        public WorldQuestBaseMode QuestMode;
        [ProtoMember(3)]
        public List<ProgressObjective> ObjectiveList { get; set; }
        [ProtoMember(4)]
        public bool HasRewarded = false;
        [ProtoMember(5)]
        public int CopyID;

        [ProtoMember(6)]
        public WorldQuestChallengeMode ChallengeMode = WorldQuestChallengeMode.None;
        [ProtoMember(7)]
        public int NumberLimit = 0;

        [ProtoMember(8)]
        public List<int> HeroRequirement = new List<int>();
        [ProtoMember(9)]
        public List<BasicRoleRequirement> BasicRoleRequirement = new List<BasicRoleRequirement>();
        [ProtoMember(10)]
        public Gender GenderRequire = Gender.Unknown;

        [ProtoMember(11)]
        public List<Item> RewardItemList = new List<Item>();
        [ProtoMember(12)]
        public List<GameValue> RewardValueList = new List<GameValue>();

        public int SourceID { get; set; }

        public bool IsPause { get; set; }

        public WorldQuest()
        {
            // The list is created here, so a quest that has no objectives holds an empty list
            // instead of null.
            this.ObjectiveList = new List<ProgressObjective>();
        }

        public WorldQuestSource Data { get { return SourceCache<WorldQuestSource>.GetSource(QuestID); } }
        /// <summary>
        /// A CopyID of 0 means there is no copy, so the getter returns null without a cache lookup.
        /// </summary>
        public CopySource CopyData { get { return CopyID == 0 ? null : SourceCache<CopySource>.GetSource(CopyID); } }

        /// <summary>
        /// 是否完成任务
        /// </summary>
        public bool HasComplete()
        {
            // All returns true for an empty list, so a quest with no objectives counts as
            // complete.
            return ObjectiveList.All(o => o.IsComplete);
        }
    }

}
