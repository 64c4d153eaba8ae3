/*
 * Holds the data for one battle status, stored by protobuf-net through tags 1 to 33, together with
 * ConvertAttributeValue, an attribute change kept both by protobuf tags and as a '^' text line.
 * SourceID reads and writes StatusID, but ModifierID returns RootID, paired with prefix 'S'. IsDOT
 * reads BattleEffectList, which this class never assigns, so it depends on Initialize having
 * filled the dictionary through BattleEffectUserHelper. Description is translated text stored by
 * TranslateHelper under the tag "D" rather than in a tagged property. ConvertAttributeValue writes
 * its two doubles in the invariant format and reads them with a comma-tolerant parse, falling back
 * to the shared array reader if that parse fails.
 */
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;


namespace Destiny.Game
{
    /// <summary>
    /// 战斗状态
    /// </summary>
    [ProtoContract]
    public class BattleStatusSource : IBattleEffectUser, ILanguage, ISource
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BattleStatusSource()
        {
            // The five lists start empty so callers can use them without null checks.
            // BattleEffectList is not created here and stays null until assigned.
            ConvertAttributeList = new List<ConvertAttributeValue>();
            EffectList = new List<BattleEffect>();
            TextList = new List<TagText>();
            ModifyVarList = new List<ModifyVar>();
            ModifyEffectValueList = new List<ModifyEffectValue>();
        }

        /// <summary>
        /// 版本号
        /// </summary>
        [ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        /// <summary>
        /// 状态编号
        /// </summary>
        [ProtoMember(2)]
        [SourceField(Title = "状态编号")]
        public int StatusID { get; set; }

        /// <summary>
        /// 根编号
        /// </summary>
        [ProtoMember(3)]
        [SourceField(Title = "根编号")]
        public int RootID { get; set; }

        /// <summary>
        /// 状态名称
        /// </summary>
        [ProtoMember(4)]
        [SourceField(Title = "状态名称")]
        public string Name { get; set; }

        /// <summary>
        /// 状态类型
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title = "状态类型")]
        public BattleStatusType Type { get; set; }

        /// <summary>
        /// 最大叠加数
        /// </summary>
        [ProtoMember(6)]
        [SourceField(Title = "最大叠加数")]
        public int MaxStackNumber { get; set; }

        /// <summary>
        /// 状态组编号
        /// </summary>
        [ProtoMember(7)]
        [SourceField(Title = "状态组编号")]
        public int StatusGroupID { get; set; }

        /// <summary>
        /// 文字列表
        /// </summary>
        [ProtoMember(8)]
        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 唯一数量，配合状态组编号一起使用
        /// </summary>
        [ProtoMember(9)]
        [SourceField(Title = "唯一数量", Note = "配合状态组编号一起使用")]
        public int UniqueNumber { get; set; }

        /// <summary>
        /// 改变的属性值列表
        /// </summary>
        [ProtoMember(10)]
        [SourceField(Title = "改变的属性值列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ConvertAttributeValue))]
        public List<ConvertAttributeValue> ConvertAttributeList { get; set; }


        /// <summary>
        /// 关联状况类型
        /// </summary>
        [ProtoMember(11)]
        [SourceField(Title = "关联状况类型")]
        public BattleConditionType Condition { get; set; }

        /// <summary>
        /// 状态优先级
        /// </summary>
        [ProtoMember(12)]
        [SourceField(Title = "状态优先级")]
        public int Priority { get; set; }

        /// <summary>
        /// 是否刷新持续时间
        /// </summary>
        [ProtoMember(13)]
        [SourceField(Title = "是否刷新持续时间")]
        public bool IsRefreshTick { get; set; }

        /// <summary>
        /// 是否死亡后移除
        /// </summary>
        [ProtoMember(14)]
        [SourceField(Title = "是否死亡后移除")]
        public bool IsRemovableAfterDeath { get; set; }

        /// <summary>
        /// 效果列表
        /// </summary>
        [ProtoMember(15)]
        [SourceField(Title = "效果", Order = 17, SerializeType = SerializeType.ISourceEntityList, Type = typeof(BattleEffect))]
        public List<BattleEffect> EffectList { get; set; }

        /// <summary>
        /// 光环半径
        /// </summary>
        [ProtoMember(16)]
        [SourceField(Title = "光环半径")]
        public int HaloRange { get; set; }

        /// <summary>
        /// 修正值列表
        /// </summary>
        [ProtoMember(17)]
        [SourceField(Title = "修正值列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ModifyVar))]
        public List<ModifyVar> ModifyVarList { get; set; }

        /// <summary>
        /// 修正效果值列表
        /// </summary>
        [ProtoMember(18)]
        [SourceField(Title = "修正效果值列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ModifyEffectValue))]
        public List<ModifyEffectValue> ModifyEffectValueList { get; set; }

        /// <summary>
        /// 内置CD
        /// </summary>
        [ProtoMember(19)]
        [SourceField(Title = "内置CD")]
        public int InnerCD { get; set; }
        /// <summary>
        /// 是否共享
        /// </summary>
        [ProtoMember(20)]
        [SourceField(Title = "是否共享")]
        public bool IsShareStatus { get; set; }

        /// <summary>
        /// 在战斗中显示图标
        /// </summary>
        [ProtoMember(21)]
        [SourceField(Title = "战斗中显示图标")]
        public bool IsShowIcon { get; set; }
        /// <summary>
        /// 状态说明
        /// </summary>
        [ProtoMember(22)]
        [SourceField(Title = "状态说明")]
        public string Description_Abandon { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        [ProtoMember(23)]
        [SourceField(Title = "图标")]
        public string Icon { get; set; }

        /// <summary>
        /// 状态是否不重叠
        /// </summary>
        [ProtoMember(24)]
        [SourceField(Title = "是否不重叠")]
        public bool IsNotSuperposition { get; set; }

        /// <summary>
        /// 状态类型
        /// </summary>
        [ProtoMember(25)]
        [SourceField(Title = "状态类型")]
        public AbilityType AbilityType { get; set; }
        /// <summary>
        /// 叠加触发获取状态
        /// </summary>
        [ProtoMember(26)]
        [SourceField(Title = "叠加触发获取状态")]
        public bool TriggerAcquired { get; set; }

        /// <summary>
        /// 技能效果类型
        /// </summary>
        [ProtoMember(27)]
        [SourceField(Title = "技能效果类型")]
        public AbilityEffectType EffectType { get; set; }
        /// <summary>
        /// 取消技能时是否移除状态
        /// </summary>
        [ProtoMember(28)]
        [SourceField(Title = "取消技能是否去掉状态")]
        public bool RemoveWhenCancel { get; set; }

        /// <summary>
        /// Boss免疫
        /// </summary>
        [ProtoMember(29)]
        [SourceField(Title = "Boss免疫")]

        public bool BossImmunity { get; set; }

        /// <summary>
        /// 是否取消状态字
        /// </summary>
        [ProtoMember(30)]
        [SourceField(Title = "是否取消状态字")]

        public bool CancelFloatText { get; set; }

        /// <summary>
        /// 状态品质
        /// </summary>
        [ProtoMember(31)]
        [SourceField(Title = "状态品质")]

        public Rarity Rarity { get; set; }

        /// <summary>
        /// 战斗统计里的增益显示
        /// </summary>
        [ProtoMember(32)]
        [SourceField(Title = "战斗统计里增益显示")]
        public bool BuffInStatistic { get; set; }

        /// <summary>
        /// 所属技能
        /// </summary>
        [ProtoMember(33)]
        [SourceField(Title = "所属技能")]
        public int BelongToAbilityID{get;set;}

        /// <summary>
        /// 编号
        /// </summary>
        public int SourceID
        {
            get
            {
                // SourceID reads StatusID, the value stored under tag 2.
                return StatusID;
            }
            set
            {
                // Setting SourceID changes StatusID but leaves RootID alone, so ModifierID does
                // not follow this setter.
                StatusID = value;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string SourceName
        {
            // SourceName is a read-only alias of Name.
            get { return Name; }
        }

        /// <summary>
        /// 战斗附加属性列表
        /// </summary>
        public Dictionary<BattleTriggerType, BattleEffect> BattleEffectList { get; set; }

        /// <summary>
        /// 修改符前缀
        /// </summary>
        public char ModifierPrefix
        {
            // 'S' marks a status in modifier code, as 'B' marks a battle in BattleSource.
            get { return 'S'; }
        }

        /// <summary>
        /// 修改符编号
        /// </summary>
        public int ModifierID
        {
            // The modifier number is RootID, not StatusID. Two statuses with the same RootID
            // therefore report the same ('S', RootID) pair, even when their StatusIDs differ.
            get { return RootID; }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // BattleEffectList is not assigned anywhere in this class, so it is left to the helper
            // called here. IsDOT and any other reader of the dictionary need this call to have run
            // first.
            BattleEffectUserHelper.InitializeBattleEffectList(this);
        }

        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            // Description has no backing property. It is loaded and saved through TranslateHelper
            // under the tag "D" for this object. It has no connection to Description_Abandon,
            // which is stored under tag 22.
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }

        /// <summary>
        /// 是否是持续伤害buff
        /// </summary>
        public bool IsDOT 
        { 
            // This is true only when BattleEffectList has an entry for TimeElapseTwo. If the
            // dictionary has not been assigned yet, reading it throws NullReferenceException.
            get { return BattleEffectList.ContainsKey(BattleTriggerType.TimeElapseTwo); } 
        }

        /// <summary>
        /// 是否可移除
        /// </summary>
        public bool IsRemovable 
        { 
            // Zero counts as removable. For example, Priority 0 gives true, while Priority -1
            // gives false.
            get { return Priority >= 0; } 
        }

    }

    /// <summary>
    /// 改变的属性值
    /// </summary>
    [ProtoContract]
    public class ConvertAttributeValue : ISourceEntity
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ConvertAttributeValue()
        { }

        /// <summary>
        /// 属性类型
        /// </summary>
        [ProtoMember(1)]
        public AttributeType Type { get; set; }

        /// <summary>
        /// 属性值
        /// </summary>
        [ProtoMember(2)]
        public int Value { get; set; }

        /// <summary>
        /// 属性值百分比
        /// </summary>
        [ProtoMember(3)]
        public double PercentageValue { get; set; }

        /// <summary>
        /// 转移自
        /// </summary>
        [ProtoMember(4)]
        public AttributeType ConvertFrom { get; set; }

        /// <summary>
        /// 属性加值
        /// </summary>
        [ProtoMember(5)]
        public int ValueAdd { get; set; }

        /// <summary>
        /// 属性加值百分比
        /// </summary>
        [ProtoMember(6)]
        public double PercentageValueAdd { get; set; }

        /// <summary>
        /// 序列化
        /// </summary>
        public string Serialize()
        {
            // Writes six fields with no trailing '^'. For example, Type 3, Value 10,
            // PercentageValue 0.5, ConvertFrom 0, ValueAdd 0 and PercentageValueAdd 0.25 give
            // "3^10^0.5^0^0^0.25".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append((int)Type).Append("^");
            sb.Append(Value).Append("^");
            // Doubles are written with the invariant number format, so the text reads back the same
            // under any culture.
            sb.Append(PercentageValue.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append("^");
            // The source attribute is written as its integer value and read back by casting GetInt
            // at index 3.
            sb.Append((int)ConvertFrom).Append("^");
            sb.Append(ValueAdd).Append("^");
            sb.Append(PercentageValueAdd.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public void Deserialize(string data)
        {
            // Integer fields go through the shared array reader. The two doubles are first parsed
            // again from the raw string by TryReadDouble, and arr.GetDouble is used only when that
            // parse fails.
            var arr = data.SplitTrim("^");
            Type = (AttributeType)arr.GetInt(0);
            Value = arr.GetInt(1);
            double parsed;
            // A piece such as "0,5" becomes "0.5" and reads as 0.5 in every culture. If the parse
            // fails, PercentageValue takes whatever arr.GetDouble(2) returns.
            PercentageValue = TryReadDouble(data, 2, out parsed) ? parsed : arr.GetDouble(2);
            ConvertFrom = (AttributeType)arr.GetInt(3);
            ValueAdd = arr.GetInt(4);
            // The same invariant parse and fallback are applied to index 5, the last piece of the
            // line.
            PercentageValueAdd = TryReadDouble(data, 5, out parsed) ? parsed : arr.GetDouble(5);
        }

        /// <summary>
        /// This returns false, with result set to 0, when data is null, when the index is past the
        /// last piece, or when the piece does not parse. It splits the raw string on its own with a
        /// plain Split, independent of the SplitTrim array used by Deserialize.
        /// </summary>
        private static bool TryReadDouble(string data, int index, out double result)
        {
            result = 0;
            if (data == null) return false;
            var parts = data.Split('^');
            // Commas are turned into points before parsing in the invariant format.
            // NumberStyles.Float allows a sign, a decimal point, an exponent and surrounding
            // spaces, but no group separators. So "1,234.5" becomes "1.234.5", fails, and falls
            // back to the array reader.
            return index < parts.Length && double.TryParse(parts[index].Trim().Replace(',', '.'),
                System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
        }
    }
}
