/*
 * Copy row, serialized with ProtoBuf and translated through TextList. Lists are created either in
 * the constructor or by property initializers, so every list starts empty rather than null.
 * SourceID maps to CopyID and SourceName to Name. Initialize does nothing, and Description fetches
 * the tag "D" text on every read.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Copy (dungeon run) table: its enemies, drops, costs and unlock rules.
    /// </summary>
    [ProtoContract]
    public class CopySource : ISource, ILanguage
    {
        /// <summary>
        /// Only the lists up to member 18 are created here. Later lists use property initializers
        /// instead, with the same effect.
        /// </summary>
        public CopySource()
        {
            TextList = new List<TagText>();
            ResetCostList = new List<int>();
            EnemyList = new List<CopyEnemy>();
            DropItemList = new List<int>();
            FirstWinRewardList = new List<ItemReward>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int CopyID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public CopyType Type { get; set; }

        [ProtoMember(6)]
        public int RootID { get; set; }

        [ProtoMember(7)]
        public int CopyLevel { get; set; }

        [ProtoMember(8)]
        public int Order { get; set; }

        [ProtoMember(9)]
        public int RequireCopyID { get; set; }

        [ProtoMember(10)]
        public int RequireLevel { get; set; }

        [ProtoMember(11)]
        public int EnergyCost { get; set; }

        [ProtoMember(12)]
        public int DailyTimes { get; set; }

        [ProtoMember(13)]
        public List<int> ResetCostList { get; set; }

        [ProtoMember(14)]
        public int AdvanceFighting { get; set; }

        [ProtoMember(15)]
        public int DisplayEnemyMobID { get; set; }

        [ProtoMember(16)]
        public List<CopyEnemy> EnemyList { get; set; }

        [ProtoMember(17)]
        public List<int> DropItemList { get; set; }

        [ProtoMember(18)]
        public List<ItemReward> FirstWinRewardList { get; set; }

        /// <summary>
        /// Both the getter and the setter work on CopyID.
        /// </summary>
        public int SourceID { get { return CopyID; } set { CopyID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Translated text held in TextList under the tag "D".
        /// </summary>
        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
        }

        /// <summary>
        /// ProtoBuf matches by these numbers, not by declaration order. Icon sits after Description
        /// in the source yet carries tag 19, following FirstWinRewardList's 18.
        /// </summary>
        [ProtoMember(19)]
        public string Icon { get; set; }

        [ProtoMember(20)]
        public int ItemDropGroupID { get; set; }

        [ProtoMember(21)]
        public int CampaignID { get; set; }

        /// <summary>
        /// Starts empty, like the other list members added after member 18.
        /// </summary>
        [ProtoMember(22)]
        public List<GameValue> RewardValueList { get; set; } = new List<GameValue>();

        [ProtoMember(23)]
        public int ResetCost { get; set; }

        [ProtoMember(24)]
        public List<int> BattleList { get; set; } = new List<int>();

        [ProtoMember(25)]
        public int RewardReputationID { get; set; }

        [ProtoMember(26)]
        public int RewardReputationValue { get; set; }

        [ProtoMember(27)]
        public List<RandomChest> RandomChestList { get; set; } = new List<RandomChest>();

        [ProtoMember(28)]
        public int MysticDropGroupID { get; set; }

        [ProtoMember(29)]
        public List<QuestBattle> QuestBattleList { get; set; } = new List<QuestBattle>();

        [ProtoMember(30)]
        public float DisplayEnemyScale { get; set; }
    }
}
