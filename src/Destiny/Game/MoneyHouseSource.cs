/*
 * Protobuf-net table row for a money house, keyed by HouseID through ISource. It holds the house's
 * art, translated texts, reward type, hero limits and feature buffs; the values, items, gamer
 * level and technology it requires; and its storage and output amounts.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Money house table.
    /// </summary>
    [ProtoContract]
    public class MoneyHouseSource : ISource, ILanguage
    {
        public MoneyHouseSource()
        {
            TextList = new List<TagText>();
            FeatureBuffList = new List<FeatureBuff>();
            RequireValueList = new List<GameValue>();
            // Every list starts empty, so a house with no requirements or buffs reads as empty
            // lists, not null.
            RequireItemList = new List<MaterialItem>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int HouseID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public string Icon { get; set; }

        [ProtoMember(5)]
        public string BG { get; set; }

        [ProtoMember(6)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(7)]
        public GameValueType RewardType { get; set; }

        [ProtoMember(8)]
        public int InitHeroLimitNumber { get; set; }

        [ProtoMember(9)]
        public int MaxHeroLimitNumber { get; set; }

        [ProtoMember(10)]
        public List<FeatureBuff> FeatureBuffList { get; set; }

        [ProtoMember(11)]
        public List<GameValue> RequireValueList { get; set; }

        [ProtoMember(12)]
        public List<MaterialItem> RequireItemList { get; set; }

        [ProtoMember(13)]
        public int RequireGamerLevel { get; set; }

        [ProtoMember(14)]
        public int RequireTechnologyID { get; set; }

        /// <summary>
        /// These three amounts are doubles, unlike the int fields elsewhere in the row, so storage
        /// and output figures can go past the int range or hold fractions.
        /// </summary>
        [ProtoMember(15)]
        public double MaxStorageValue { get; set; }

        [ProtoMember(16)]
        public double SingleValue { get; set; }

        [ProtoMember(17)]
        public double MaxValuePerSecond { get; set; }

        [ProtoMember(18)]
        public int Order { get; set; }

        public int SourceID { get { return HouseID; } set { HouseID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
