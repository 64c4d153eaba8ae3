/*
 * Defines one level-investment offer: a name, translated texts and an ordered list of reward
 * tiers. Tier descriptions are not stored in the tier data. They are kept as translated text keyed
 * by list index; LoadConfigDesc copies them into the tiers and SaveConfigDesc writes them back.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract]
    public class LevelInvestmentSource : ILanguage, ISource
    {
        public LevelInvestmentSource()
        {
            this.RewardList = new List<ValueRewardConfig>();
            this.TextList = new List<TagText>();
        }

        [ProtoMember(1), SourceField(Title="版本号")]
        public int SourceVersion { get; set; }

        [SourceField(Title="等级投资ID"), ProtoMember(2)]
        public int LevelInvestmentID { get; set; }

        [ProtoMember(3), SourceField(Title="等级投资名称")]
        public string Name { get; set; }

        [SourceField(Title="文字列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(TagText)), ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5), SourceField(Title="奖励配置", SerializeType=SerializeType.ISourceEntityList, Type=typeof(ValueRewardConfig))]
        public List<ValueRewardConfig> RewardList { get; set; }

        public int SourceID
        {
            get
            {
                return this.LevelInvestmentID;
            }
            set
            {
                this.LevelInvestmentID = value;
            }
        }

        public string SourceName
        {
            get
            {
                return this.Name;
            }
        }

        public void Initialize()
        {
        }

        /// <summary>
        /// Call this after RewardList is filled. Tier i reads key "RD_i", so reordering or removing
        /// tiers moves descriptions onto different entries. An empty list loads nothing.
        /// </summary>
        public void LoadConfigDesc()
        {
            int i = 0;
            int count = this.RewardList.Count;
            while (i < count)
            {
                this.RewardList[i].Description = TranslateHelper.LoadText(this, "RD_" + i);
                i++;
            }
        }

        /// <summary>
        /// Writes each tier's Description under "RD_0", "RD_1" and so on; keys at or above the
        /// current count are not touched.
        /// </summary>
        public void SaveConfigDesc()
        {
            int i = 0;
            int count = this.RewardList.Count;
            while (i < count)
            {
                TranslateHelper.SaveText(this, "RD_" + i, this.RewardList[i].Description);
                i++;
            }
        }
    }
}
