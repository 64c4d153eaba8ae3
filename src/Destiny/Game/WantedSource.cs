/*
 * Describes one wanted-bounty config record: its rarity and difficulty, the mob and battle it
 * uses, drop groups, item and currency rewards, entry conditions and a refresh cooldown. Fields
 * travel by protobuf member number and carry SourceField titles for editing. Description and
 * Strategy are localized texts kept through TranslateHelper under separate keys. MobData resolves
 * MobID through SourceCache each time it is read.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Destiny.Game
{
    [ProtoContract]
    public class WantedSource : ILanguage, ISource
    {
        public WantedSource()
        {
            // The three lists start empty, so a record created in code has no null list before
            // entries are added.
            TextList = new List<TagText>();
            SpecialItemList = new List<ItemReward>();
            RewardValueList = new List<GameValue>();
        }

        [SourceField(Title = "版本号")]
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [SourceField(Title = "通缉令编号")]
        [ProtoMember(2)]
        public int WantedID { get; set; }

        [SourceField(Title = "通缉令名称")]
        [ProtoMember(3)]
        public string Name { get; set; }

        [SourceField(Title = "通缉令品质")]
        [ProtoMember(4)]
        public Rarity Rarity { get; set; }

        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        [ProtoMember(5)]
        public List<TagText> TextList { get; set; }

        [SourceField(Title = "通用掉落")]
        [ProtoMember(6)]
        public int NormalDropGroupID { get; set; }

        [SourceField(Title = "特殊奖励", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward))]
        [ProtoMember(7)]
        public List<ItemReward> SpecialItemList { get; set; }

        [SourceField(Title = "难度")]
        [ProtoMember(8)]
        public int Difficulty { get; set; }

        [SourceField(Title = "推荐战斗力基准")]
        [ProtoMember(9)]
        public int AdvanceBaseFighting { get; set; }

        [SourceField(Title = "怪物物种")]
        [ProtoMember(10)]
        public int MobID { get; set; }

        [SourceField(Title = "战斗编号")]
        [ProtoMember(11)]
        public int BattleID { get; set; }

        [SourceField(Title = "专属掉落组")]
        [ProtoMember(12)]
        public int SpecialDropGroupID { get; set; }

        [SourceField(Title = "专属掉落组")]
        [ProtoMember(13)]
        public int RequireLevel { get; set; }

        [SourceField(Title = "专属掉落组")]
        [ProtoMember(14)]
        public int Chance { get; set; }

        [SourceField(Title = "货币奖励", SerializeType = SerializeType.ISourceEntityList, Type = typeof(GameValue))]
        [ProtoMember(15)]
        public List<GameValue> RewardValueList { get; set; }

        [SourceField(Title = "刷新冷却轮次")]
        [ProtoMember(16)]
        public int RefreshCooldown { get; set; }

        #region 获取数据源方法

        /// <summary>
        /// SourceID aliases WantedID, so setting one sets the other.
        /// </summary>
        public int SourceID
        {
            get { return WantedID; }
            set { WantedID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        public void Initialize()
        {

        }

        public string Description 
        {
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }

        public string Strategy 
        {
            // Strategy uses key "S" and Description uses "D", so the two texts stay separate
            // entries for the same record.
            get { return TranslateHelper.LoadText(this, "S"); }
            set { TranslateHelper.SaveText(this, "S", value); }
        }

        public MobSource MobData
        {
            // MobData does no caching of its own. Each read asks SourceCache for the current
            // MobID, so it follows any change to MobID.
            get { return SourceCache<MobSource>.GetSource(MobID); }
        }
    }
}
