/*
 * Defines one row of the secret-realm table, loaded through protobuf-net and exposed through
 * ISource and ILanguage. A row holds entry costs and requirements, limits, rooms, opening
 * weekdays, effects, rewards, objectives, enemies and cards, plus the trigger type, trigger level
 * and mode. The constructor creates every list, so no list property is null on a new row. SourceID
 * and SourceName alias MiJingID and Name. The three text properties at the end read translated
 * strings from TextList by tag on each access. The ProtoMember numbers run from 1 to 37 and must
 * stay fixed for existing table data.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Secret realm (MiJing) table.
    /// </summary>
    [ProtoContract]
    public class MiJingSource : ISource, ILanguage
    {
        /// <summary>
        /// Every list property is created here, seventeen in all. Any new list property must be
        /// added here too, or it starts as null.
        /// </summary>
        public MiJingSource()
        {
            TextList = new List<TagText>();
            RequireItemList = new List<MaterialItem>();
            RoomList = new List<int>();
            OpenWeekDay = new List<int>();
            EffectList = new List<GameEffect>();
            RewardList = new List<MiJingReward>();
            ObjectiveList = new List<Objective>();
            // RequireLevel is a list despite its name, with its entries of type
            // DifficultRequireInt.
            RequireLevel = new List<DifficultRequireInt>();
            RequireReputationLevel = new List<DifficultRequireInt>();
            ShowItemList = new List<MiJingShowMaterialItem>();
            EnemyList = new List<MiJingEnemy>();
            // AdvanceFighting uses DifficultyRequireInt, which is a different type from the
            // DifficultRequireInt used by RequireLevel and RequireReputationLevel.
            AdvanceFighting = new List<DifficultyRequireInt>();
            CardList = new List<MiJingCardConfig>();
            WantedRequireList = new List<int>();
            CompleteRewardList = new List<MaterialItem>();
            GuildBossKillItemList = new List<ItemReward>();
            TempStoneList = new List<PetStone>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int MiJingID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// RootID is stored as a plain int, and nothing in this class resolves it.
        /// </summary>
        [ProtoMember(5)]
        public int RootID { get; set; }

        [ProtoMember(6)]
        public List<MaterialItem> RequireItemList { get; set; }

        [ProtoMember(7)]
        public int TimeLimit { get; set; }

        [ProtoMember(8)]
        public int MemberNumber { get; set; }

        [ProtoMember(9)]
        public List<int> RoomList { get; set; }

        [ProtoMember(10)]
        public int DailyMaxTimes { get; set; }

        [ProtoMember(11)]
        public int EnergyCost { get; set; }

        [ProtoMember(12)]
        public int RequireReputationID { get; set; }

        /// <summary>
        /// OpenWeekDay holds plain ints whose encoding is not interpreted here.
        /// </summary>
        [ProtoMember(13)]
        public List<int> OpenWeekDay { get; set; }

        /// <summary>
        /// This holds the ID of another MiJingSource row by value only. The row is never looked up
        /// here.
        /// </summary>
        [ProtoMember(14)]
        public int RequireMiJingID { get; set; }

        [ProtoMember(15)]
        public string Icon { get; set; }

        [ProtoMember(16)]
        public string MiniMapName { get; set; }

        [ProtoMember(17)]
        public List<GameEffect> EffectList { get; set; }

        [ProtoMember(18)]
        public List<MiJingReward> RewardList { get; set; }

        [ProtoMember(19)]
        public List<Objective> ObjectiveList { get; set; }

        [ProtoMember(20)]
        public int MusicID { get; set; }

        /// <summary>
        /// Changing this property's type also changes how tag 21 is read from existing data.
        /// </summary>
        [ProtoMember(21)]
        public List<DifficultRequireInt> RequireLevel { get; set; }

        [ProtoMember(22)]
        public List<DifficultRequireInt> RequireReputationLevel { get; set; }

        [ProtoMember(23)]
        public List<MiJingShowMaterialItem> ShowItemList { get; set; }

        [ProtoMember(24)]
        public List<MiJingEnemy> EnemyList { get; set; }

        [ProtoMember(25)]
        public List<DifficultyRequireInt> AdvanceFighting { get; set; }

        [ProtoMember(26)]
        public int DeadTime { get; set; }

        [ProtoMember(27)]
        public List<MiJingCardConfig> CardList { get; set; }

        [ProtoMember(28)]
        public MiJingType Type { get; set; }

        [ProtoMember(29)]
        public int Order { get; set; }

        [ProtoMember(30)]
        public List<int> WantedRequireList { get; set; }

        [ProtoMember(31)]
        public int DifficultyScoreIncrease { get; set; }

        [ProtoMember(32)]
        public List<MaterialItem> CompleteRewardList { get; set; }

        [ProtoMember(33)]
        public List<ItemReward> GuildBossKillItemList { get; set; }

        [ProtoMember(34)]
        public List<PetStone> TempStoneList { get; set; }

        [ProtoMember(35)]
        public MiJingTriggerType TriggerType { get; set; }

        [ProtoMember(36)]
        public int TriggerLevel { get; set; }

        [ProtoMember(37)]
        public MiJingMode Mode { get; set; }

        /// <summary>
        /// Setting SourceID writes MiJingID, and only MiJingID is serialized.
        /// </summary>
        public int SourceID { get { return MiJingID; } set { MiJingID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// Translated text held in TextList under the tag "D".
        /// </summary>
        public string Description
        {
            // This runs a TranslateHelper lookup on every read and never caches the result.
            get { return TranslateHelper.LoadText(this, "D"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "HT".
        /// </summary>
        public string HelpText
        {
            // This works like Description but uses the tag "HT" and reads from the same TextList.
            get { return TranslateHelper.LoadText(this, "HT"); }
        }

        /// <summary>
        /// Translated text held in TextList under the tag "RT".
        /// </summary>
        public string RaidText
        {
            // This works like Description but uses the tag "RT".
            get { return TranslateHelper.LoadText(this, "RT"); }
        }
    }
}
