/*
 * Defines a rune suit and its suit abilities as protobuf contracts. RuneSuitSource lists the
 * suit's rune IDs, a level requirement and RuneSuitAbility entries, and exposes RuneSuitID and
 * Name through ISource. Each RuneSuitAbility pairs a rune count with an ability ID resolved
 * through SourceCache<AbilitySource>, and turns itself into a caret-separated string and back.
 */
namespace Destiny.Game
{
    // begin ProtoBuf

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using Destiny.Framework;
    using ProtoBuf;

    [ProtoContract]
    public class RuneSuitSource : ILanguage, ISource
    {
        public RuneSuitSource()
        {
            // Lists start empty, so items can be added right after construction without a null
            // check.
            TextList = new List<TagText>();
            RuneList = new List<int>();
            SuitAbilityList = new List<RuneSuitAbility>();
        }

        /// <summary>
        /// ProtoMember numbers are the wire tags; renumbering one makes previously stored data land
        /// in a different property.
        /// </summary>
        [ProtoMember(1), SourceField(Title = "版本号")]
        public Int32 SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "宠物编号")]
        public Int32 RuneSuitID { get; set; }

        [ProtoMember(3), SourceField(Title = "宠物名称")]
        public String Name { get; set; }

        [ProtoMember(4), SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5), SourceField(Title = "符文列表")]
        public List<Int32> RuneList { get; set; }

        [ProtoMember(6), SourceField(Title = "套装技能", SerializeType = SerializeType.ISourceEntityList, Type = typeof(RuneSuitAbility))]
        public List<RuneSuitAbility> SuitAbilityList { get; set; }

        [ProtoMember(7), SourceField(Title = "需求等级")]
        public Int32 RequireLevel { get; set; }

        #region ISource Members
        /// <summary>
        /// SourceID is a two-way alias of RuneSuitID.
        /// </summary>
        public int SourceID { get { return RuneSuitID; } set { RuneSuitID = value; } }
        public string SourceName { get { return Name; } }
        #endregion

        #region ILanguage Methods
        public void Initialize()
        {
        }
        public string Description
        {
            // No field backs this text; it is loaded and saved through TranslateHelper under the
            // key "D" for this object.
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }
        #endregion
    }

    /// <summary>
    /// 符文套装技能
    /// </summary>
    [ProtoContract]
    public class RuneSuitAbility : ISourceEntity
    {
        public RuneSuitAbility()
        {
        }

        /// <summary>
        /// 符文数量
        /// </summary>
        [ProtoMember(1)]
        public Int32 Number { get; set; }

        /// <summary>
        /// 技能编号
        /// </summary>
        [ProtoMember(2)]
        public Int32 AbilityID { get; set; }

        public string AbililyName
        {
            // Returns an empty string when the cache has no ability for AbilityID, so a missing
            // ability gives a blank name rather than an error here.
            get { return SourceCache<AbilitySource>.GetSource(AbilityID) != null ? SourceCache<AbilitySource>.GetSource(AbilityID).Name : string.Empty; }
        }

        public AbilitySource Data
        {
            get { return SourceCache<AbilitySource>.GetSource(AbilityID); }
        }

        #region ISourceEntity Methods
        public string Serialize()
        {
            StringBuilder sb = new StringBuilder();

            // Each value is followed by "^"; Number 3 and AbilityID 1001 give "3^1001^".
            sb.Append(Number).Append("^");
            sb.Append(AbilityID).Append("^");

            return sb.ToString();
        }

        public void Deserialize(string data)
        {
            // Reads index 0 into Number and index 1 into AbilityID, the same order Serialize
            // writes them.
            string[] s = StringHelper.SplitTrim(data, "^");

            Number = LinqHelper.GetInt(s, 0, 0);
            AbilityID = LinqHelper.GetInt(s, 1, 0);
        }
        #endregion
    }
    // end ProtoBuf
}
