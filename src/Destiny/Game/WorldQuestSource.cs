/*
 * Defines a world quest config record and the parsers for its party rules. The record stores its
 * mode settings, a linked dungeon, level and party-size limits, a drop group and three rule lists.
 * Each rule is a config string. BasicRoleRequirementConfig parses it into counts of roles or role
 * types, and HeroRequirementConfig parses it into hero IDs. Each offers a Translation that
 * resolves the parsed IDs to names through SourceCache for display, and parsing runs again on
 * every call.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Text;


namespace Destiny.Game
{
    [ProtoContract]
    public class WorldQuestSource : ILanguage, ISource
    {
        public WorldQuestSource()
        {
            // All five lists are created here, so a record built in code can be filled without
            // null checks.
            TextList = new List<TagText>();
            ForbiddenBasicRoleList = new List<BasicRoleRequirementConfig>();
            IncludeBasicRoleList = new List<BasicRoleRequirementConfig>();
            IncludeHeroList = new List<HeroRequirementConfig>();
            SubModeList = new List<int>();
        }

        [SourceField(Title = "版本号")]
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [SourceField(Title = "城镇编号")]
        [ProtoMember(2)]
        public int WorldQuestID { get; set; }

        [SourceField(Title = "城镇名称")]
        [ProtoMember(3)]
        public string Name { get; set; }

        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [SourceField(Title = "基础模式")]
        [ProtoMember(5)]
        public WorldQuestBaseMode BaseMode { get; set; }

        [SourceField(Title = "对应副本")]
        [ProtoMember(6)]
        public int CopyID { get; set; }

        /// <summary>
        /// SubModeList holds plain ints and its SourceField names no entity type, unlike the three
        /// rule lists that follow.
        /// </summary>
        [SourceField(Title = "子模式")]
        [ProtoMember(7)]
        public List<int> SubModeList { get; set; }

        [SourceField(Title = "基础职业禁用", SerializeType = SerializeType.ISourceEntityList, Type = typeof(BasicRoleRequirementConfig))]
        [ProtoMember(8)]
        public List<BasicRoleRequirementConfig> ForbiddenBasicRoleList { get; set; }

        [SourceField(Title = "基础职业包含", SerializeType = SerializeType.ISourceEntityList, Type = typeof(BasicRoleRequirementConfig))]
        [ProtoMember(9)]
        public List<BasicRoleRequirementConfig> IncludeBasicRoleList { get; set; }

        [SourceField(Title = "基础职业包含", SerializeType = SerializeType.ISourceEntityList, Type = typeof(HeroRequirementConfig))]
        [ProtoMember(10)]
        public List<HeroRequirementConfig> IncludeHeroList { get; set; }

        [SourceField(Title = "需求最小数量")]
        [ProtoMember(11)]
        public int RequireMinNumber { get; set; }

        [SourceField(Title = "需求最大数量")]
        [ProtoMember(12)]
        public int RequireMaxNumber { get; set; }

        [SourceField(Title = "需求等级")]
        [ProtoMember(13)]
        public int RequireLevel { get; set; }

        [SourceField(Title = "模式A掉落组")]
        [ProtoMember(14)]
        public int ModeADropGroupID { get; set; }

        #region 获取数据源方法

        /// <summary>
        /// SourceID aliases WorldQuestID, so both names read and write one stored value.
        /// </summary>
        public int SourceID
        {
            get { return WorldQuestID; }
            set { WorldQuestID = value; }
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

    }

    /// <summary>
    /// 基础职业需求
    /// </summary>
    [ProtoContract]
    public class BasicRoleRequirementConfig : ISourceEntity
    {
        public BasicRoleRequirementConfig()
        {
        }

        [ProtoMember(1)]
        public string ConfigStr { get; set; }

        public string Translation
        {
            get
            {
                // Rebuilds the text on every read by parsing ConfigStr again. Each entry becomes
                // the role name, "x", the count and ';', and a fixed fallback text replaces the
                // name when the cache has no such role. For "3&2", role 3 gives its name followed
                // by "x2;".
                StringBuilder buffer = new StringBuilder();
                List<BasicRoleRequirement> list = ToRequirement();
                foreach (BasicRoleRequirement item in list)
                {
                    BasicRoleSource basicRole = SourceCache<BasicRoleSource>.GetSource(item.BasicRoleID);
                    buffer.Append(basicRole != null ? basicRole.Name : "未知").Append("x").Append(item.Number);
                    buffer.Append(";");
                }
                return buffer.ToString();
            }
        }

        /// <summary>
        /// Writes ConfigStr followed by one '$'. Deserialize keeps only the first '$' piece, so
        /// ConfigStr itself must contain no '$'.
        /// </summary>
        public string Serialize()
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(ConfigStr).Append("$");

            return buffer.ToString();
        }

        public void Deserialize(string data)
        {
            string[] values = data.SplitTrim("$");
            ConfigStr = values.GetString(0, string.Empty);
        }

        /// <summary>
        /// 转换为基础职业需求
        /// </summary>
        /// <returns></returns>
        public List<BasicRoleRequirement> ToRequirement()
        {
            List<BasicRoleRequirement> requirementList = new List<BasicRoleRequirement>();

            // 解析

            string[] array = ConfigStr.SplitTrim(";");
            foreach (string str in array)
            {
                // Each ';'-separated entry has the form "id&count", with the ID at index 0 and the
                // count at index 1.
                string[] values = str.SplitTrim("&");
                int basicRoleID = values.GetInt(0, 0);
                int number = values.GetInt(1, 0);

                BasicRoleRequirementType type = BasicRoleRequirementType.BasicRole;
                // An ID above 100 marks a role type and is reduced to ID % 100. "105&1" gives
                // BasicRoleType, ID 5, count 1, while "3&2" stays BasicRole, ID 3, count 2. 100
                // itself stays a plain role, and 205 also reduces to 5.
                if (basicRoleID > 100)
                {
                    type = BasicRoleRequirementType.BasicRoleType;
                    basicRoleID = basicRoleID % 100;
                }

                requirementList.Add(new BasicRoleRequirement { BasicRoleID = basicRoleID, Number = number, Type = type });
            }

            return requirementList;
        }
    }

    /// <summary>
    /// 基础职业需求
    /// </summary>
    [ProtoContract]
    public class BasicRoleRequirement
    {
        [ProtoMember(1)]
        public int BasicRoleID;

        [ProtoMember(2)]
        public int Number;

        [ProtoMember(3)]
        public BasicRoleRequirementType Type;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public BasicRoleRequirement Clone()
        {
            // Clone copies all three fields, which are value types, so the copy shares no state
            // with the original.
            BasicRoleRequirement newCopy = new BasicRoleRequirement();

            newCopy.BasicRoleID = this.BasicRoleID;
            newCopy.Number = this.Number;
            newCopy.Type = this.Type;

            return newCopy;
        }

        public BasicRoleSource BasicRole
        {
            // Looks up BasicRoleID in SourceCache on each read; nothing is stored on the object.
            get { return SourceCache<BasicRoleSource>.GetSource(BasicRoleID); }
        }
    }

    /// <summary>
    /// 英雄需求
    /// </summary>
    [ProtoContract]
    public class HeroRequirementConfig : ISourceEntity
    {
        public HeroRequirementConfig()
        {
        }

        [ProtoMember(1)]
        public string ConfigStr { get; set; }

        public string Translation
        {
            get
            {
                // Parses ConfigStr on every read and lists each hero's name followed by ';'. The
                // fixed fallback text appears when the cache lacks that ID.
                StringBuilder buffer = new StringBuilder();
                List<int> list = ToRequirement();
                foreach (int heroId in list)
                {
                    HeroSource hero = SourceCache<HeroSource>.GetSource(heroId);
                    buffer.Append(hero != null ? hero.Name : "未知");
                    buffer.Append(";");
                }
                return buffer.ToString();
            }
        }

        /// <summary>
        /// Uses the same '$'-terminated form as the role config: ConfigStr plus one '$', with only
        /// the first piece read back.
        /// </summary>
        public string Serialize()
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(ConfigStr).Append("$");

            return buffer.ToString();
        }

        public void Deserialize(string data)
        {
            string[] values = data.SplitTrim("$");
            ConfigStr = values.GetString(0, string.Empty);
        }

        /// <summary>
        /// 转换为英雄需求
        /// </summary>
        /// <returns></returns>
        public List<int> ToRequirement()
        {
            List<int> requirementList = new List<int>();

            string[] array = ConfigStr.SplitTrim(";");

            // ConfigStr is a ';'-separated list of hero IDs. Any piece that Convert.ToInt32
            // rejects is skipped by the empty catch, so "12;x;40" yields 12 and 40.
            foreach (string str in array)
            {
                try
                {
                    int heroId = Convert.ToInt32(str);
                    requirementList.Add(heroId);
                }
                catch { }
            }
            return requirementList;
        }
    }
}
