/*
 * Describes one scuffle variant of ranking matches as read from the source table. Its protobuf
 * members hold a sub-mode, role and hero requirement configs, a drop group, currency rewards and a
 * scene ability. SourceID maps onto RankingMatchScuffleID, and TranslateHelper keeps Description
 * under key "D". Three lazily built properties flatten the requirement configs by calling
 * ToRequirement on each config and concatenating the results. Each caches its list on first read.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class RankingMatchScuffleSource : ILanguage, ISource
    {
        /// <summary>
        /// Lists start empty, so the lazy builders below can loop before data is loaded. If a
        /// builder runs while its list is still empty, it caches that empty result for good.
        /// </summary>
        public RankingMatchScuffleSource()
        {
            this.TextList = new List<TagText>();

            this.ForbiddenBasicRoleList = new List<BasicRoleRequirementConfig>();
            this.IncludeBasicRoleList = new List<BasicRoleRequirementConfig>();
            this.IncludeHeroList = new List<HeroRequirementConfig>();

            this.RewardValueList = new List<GameValue>();
        }

        /// <summary>
        /// 版本号
        /// </summary>
        [ProtoMember(1), SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        /// <summary>
        /// 乱斗编号
        /// </summary>
        [ProtoMember(2), SourceField(Title = "乱斗编号")]
        public int RankingMatchScuffleID { get; set; }

        /// <summary>
        /// 乱斗名称
        /// </summary>
        [ProtoMember(3), SourceField(Title = "乱斗名称")]
        public string Name { get; set; }

        /// <summary>
        /// 文字描述
        /// </summary>
        [ProtoMember(4), SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 子模式
        /// </summary>
        [ProtoMember(5), SourceField(Title = "子模式")]
        public RankingMatchScuffleMode SubMode { get; set; }

        /// <summary>
        /// 基础职业禁用要求
        /// </summary>
        [ProtoMember(6), SourceField(Title = "基础职业禁用", SerializeType = SerializeType.ISourceEntityList, Type = typeof(BasicRoleRequirementConfig))]
        public List<BasicRoleRequirementConfig> ForbiddenBasicRoleList { get; set; }

        /// <summary>
        /// 基础职业包含要求
        /// </summary>
        [ProtoMember(7), SourceField(Title = "基础职业包含", SerializeType = SerializeType.ISourceEntityList, Type = typeof(BasicRoleRequirementConfig))]
        public List<BasicRoleRequirementConfig> IncludeBasicRoleList { get; set; }

        /// <summary>
        /// 英雄要求
        /// </summary>
        [ProtoMember(8), SourceField(Title = "英雄要求", SerializeType = SerializeType.ISourceEntityList, Type = typeof(HeroRequirementConfig))]
        public List<HeroRequirementConfig> IncludeHeroList { get; set; }
        
        /// <summary>
        /// 掉落组
        /// </summary>
        [ProtoMember(9), SourceField(Title = "掉落组")]
        public int DropGroupID { get; set; }

        /// <summary>
        /// 奖励货币列表
        /// </summary>
        [ProtoMember(10), SourceField(Title = "奖励货币列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(GameValue))]
        public List<GameValue> RewardValueList { get; set; }

        /// <summary>
        /// 场景技能
        /// </summary>
        [ProtoMember(11), SourceField(Title = "场景技能")]
        public int AbilityID { get; set; }

        #region ISource 成员

        public int SourceID
        {
            get { return this.RankingMatchScuffleID; }
            set { this.RankingMatchScuffleID = value; }
        }

        public string SourceName
        {
            get { return this.Name; }
        }
        #endregion

        #region ILanguage Members
        /// <summary>
        /// Nothing to prepare: Description is read through TranslateHelper on demand, and no child
        /// item carries its own text.
        /// </summary>
        public void Initialize()
        {

        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }
        #endregion

        /// <summary>
        /// Stays null until ForbiddenBasicRoleRequireList is first read, and nothing in this class
        /// resets it.
        /// </summary>
        private List<BasicRoleRequirement> _ForbiddenBasicRoleRequireList;
        public List<BasicRoleRequirement> ForbiddenBasicRoleRequireList
        {
            get
            {
                // Built once, in config order. Example: two configs whose ToRequirement yields 2
                // and 3 requirements give 5 entries. After that the cached list is returned, so
                // later edits to ForbiddenBasicRoleList do not show.
                if (_ForbiddenBasicRoleRequireList == null)
                {
                    _ForbiddenBasicRoleRequireList = new List<BasicRoleRequirement>();

                    foreach(var cfg in this.ForbiddenBasicRoleList)
                    {
                        _ForbiddenBasicRoleRequireList.AddRange(cfg.ToRequirement());
                    }
                }

                return _ForbiddenBasicRoleRequireList;
            }
        }

        /// <summary>
        /// Same lazy caching as the forbidden list, built from IncludeBasicRoleList.
        /// </summary>
        private List<BasicRoleRequirement> _IncludeBasicRoleRequireList;
        public List<BasicRoleRequirement> IncludeBasicRoleRequireList
        {
            get
            {
                if (_IncludeBasicRoleRequireList == null)
                {
                    _IncludeBasicRoleRequireList = new List<BasicRoleRequirement>();

                    foreach(var cfg in this.IncludeBasicRoleList)
                    {
                        _IncludeBasicRoleRequireList.AddRange(cfg.ToRequirement());
                    }
                }

                return _IncludeBasicRoleRequireList;
            }
        }

        private List<int> _IncludeHeroRequireList;
        public List<int> IncludeHeroRequireList
        {
            get
            {
                // Hero configs flatten into plain ints. AddRange keeps duplicates, so if two
                // configs yield the same int it appears twice.
                if (_IncludeHeroRequireList == null)
                {
                    _IncludeHeroRequireList = new List<int>();

                    foreach (var cfg in this.IncludeHeroList)
                    {
                        _IncludeHeroRequireList.AddRange(cfg.ToRequirement());
                    }
                }
                return _IncludeHeroRequireList;
            }
        }
    }
}
