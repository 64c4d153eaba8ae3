/*
 * Defines a licence tier config record that holds its unlock requirements and its first-upgrade
 * and daily rewards. The requirements are counts, a nested hero strength threshold and a material
 * list. The record is serialized by protobuf member number, and HeroRequire also has a
 * '^'-delimited text form. Localized strings are not stored on the record. They are fetched
 * through TranslateHelper by key, and PrivilegeTexts caches four of them on first read.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Destiny.Game
{
    [ProtoContract]
    public class VentureLicenceSource : ILanguage, ISource
    {
        public VentureLicenceSource()
        {
            TextList = new List<TagText>();
            // HeroRequire is created up front, so its RequireNumber and RequireFighting can be
            // read on a record whose requirement was never set, and both give 0.
            this.HeroRequire = new HeroRequire();
            RequireMaterialList = new List<MaterialItem>();
        }

        [SourceField(Title = "版本号")]
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [SourceField(Title = "执照编号")]
        [ProtoMember(2)]
        public int VentureLicenceID { get; set; }

        [SourceField(Title = "执照名")]
        [ProtoMember(3)]
        public string Name { get; set; }

        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [SourceField(Title = "图标")]
        [ProtoMember(5)]
        public string Icon { get; set; }

        [SourceField(Title = "顺序")]
        [ProtoMember(6)]
        public int Order { get; set; }

        [SourceField(Title = "需求旅团等级")]
        [ProtoMember(7)]
        public int RequireGamerLevel { get; set; }

        [SourceField(Title = "需求完成任务数量")]
        [ProtoMember(8)]
        public int RequireQuestNumber { get; set; }

        [SourceField(Title = "需求完成副本次数")]
        [ProtoMember(9)]
        public int RequireCopyFinishTimes { get; set; }

        [SourceField(Title = "需求竞技场挑战次数")]
        [ProtoMember(10)]
        public int RequireArenaTimes { get; set; }

        [SourceField(Title = "需求英雄数量")]
        [ProtoMember(11)]
        public int RequireTotalHeroNumber { get; set; }

        [SourceField(Title = "英雄实力要求", SerializeType = SerializeType.ISourceEntity, Type = typeof(HeroRequire))]
        [ProtoMember(12)]
        public HeroRequire HeroRequire { get; set; }

        [SourceField(Title = "需求突破秘境")]
        [ProtoMember(13)]
        public int RequireSecretLandTimes { get; set; }

        [SourceField(Title = "需求世界boss次数")]
        [ProtoMember(14)]
        public int RequireWorldBossTimes { get; set; }

        [SourceField(Title = "需求材料", SerializeType = SerializeType.ISourceEntityList, Type = typeof(MaterialItem))]
        [ProtoMember(15)]
        public List<MaterialItem> RequireMaterialList { get; set; }

        [SourceField(Title = "初次升级奖励", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward))]
        [ProtoMember(16)]
        public List<ItemReward> LevelUpRewardList { get; set; }

        [SourceField(Title = "每日奖励", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward))]
        [ProtoMember(17)]
        public List<ItemReward> DailyRewardList { get; set; }

        #region 获取数据源方法

        /// <summary>
        /// SourceID aliases VentureLicenceID, so both names read and write one stored value.
        /// </summary>
        public int SourceID
        {
            get { return VentureLicenceID; }
            set { VentureLicenceID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        public void Initialize()
        {

        }

        /// <summary>
        /// Description is stored under the "D" key through TranslateHelper rather than in a field.
        /// </summary>
        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }

        private List<string> _privilegeTexts;
        public List<string> PrivilegeTexts
        {
            get
            {
                // The list is built once, on the first read, from keys "R_0" through "R_3" and is
                // then reused. Later changes to those translations are not seen by this instance.
                if (_privilegeTexts == null)
                {
                    _privilegeTexts = new List<string>();
                    for (int i = 0; i < 4; i++)
                    {
                        _privilegeTexts.Add(TranslateHelper.LoadText(this, "R_" + i));
                    }
                }
                return _privilegeTexts;
            }
        }
    }

    [ProtoContract]
    public class HeroRequire : ISourceEntity
    {
        public HeroRequire()
        {
        }

        [ProtoMember(1)]
        public int RequireNumber { get; set; }

        [ProtoMember(2)]
        public int RequireFighting { get; set; }

        /// <summary>
        /// Writes RequireNumber and then RequireFighting, each followed by '^'. For example, 5
        /// heroes at 12000 strength give "5^12000^".
        /// </summary>
        public string Serialize()
        {
            var buffer = new StringBuilder();

            buffer.Append(RequireNumber).Append("^");
            buffer.Append(RequireFighting).Append("^");

            return buffer.ToString();
        }

        public void Deserialize(string data)
        {
            // Reads the values in the same order Serialize wrote them, index 0 as the number and
            // index 1 as the strength, so the two methods must change together.
            string[] values = data.SplitTrim("^");
            RequireNumber = values.GetInt(0, 0);
            RequireFighting = values.GetInt(1, 0);
        }
    }
}
