/*
 * Defines the configuration record for one pet and the entry types it owns, each marked for
 * protobuf and for the source tooling through SourceField titles. PetSource exposes its ID and
 * name through ISource. Its Initialize fills talent and unlock texts from TranslateHelper, using
 * keys built from list positions. The nested entries (level data, stone slots, talents, faiths,
 * unlock requirements) each implement ISourceEntity with a flat string form that separates fields
 * with '$', so each Serialize and Deserialize pair must agree on field order.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Destiny.Framework;

namespace Destiny.Game
{
    [ProtoContract]
    public class PetSource : ILanguage, ISource
    {
        /// <summary>
        /// Every list starts empty rather than null, so the index loops below and the entry
        /// serializers can run on a freshly built record without null checks.
        /// </summary>
        public PetSource()
        {
            TextList = new List<TagText>();
            LevelDataList = new List<PetLevelData>();
            StoneDataList = new List<PetStoneData>();
            BaseAttributeList = new List<AttributeValue>();
            TalentList = new List<PetTalentData>();
            FavouriteFoodList = new List<FavouriteFood>();
            FaithList = new List<PetFaithData>();
            SuitList = new List<int>();
            MobVoiceList = new List<MobVoice>();
            UnlockRequireList = new List<PetUnlockRequire>();
        }



        /// <summary>
        /// Each ProtoMember number is the field's wire tag; changing the number on an existing
        /// property stops previously serialized data from mapping back to it.
        /// </summary>
        [ProtoMember(1), SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        /// <summary>
        /// 宠物ID
        /// </summary>
        [SourceField(Title = "宠物编号"),ProtoMember(2)]
        public int PetID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [SourceField(Title = "宠物名称"),ProtoMember(3)]
        public string Name { get; set; }

        /// <summary>
        /// Like the other entity lists here, this is marked as an ISourceEntityList with its
        /// element type named, so each entry goes through that type's own Serialize and Deserialize
        /// pair in the source format.
        /// </summary>
        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText)), ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        [ProtoMember(5), SourceField(Title = "宠物类型")]
        public PetType Type { get; set; }

        [SourceField(Title = "等级数据", SerializeType = SerializeType.ISourceEntityList, Type = typeof(PetLevelData)), ProtoMember(6)]
        public List<PetLevelData> LevelDataList { get; set; }

        [SourceField(Title = "顺序"), ProtoMember(7)]
        public int Order { get; set; }

        [ProtoMember(8), SourceField(Title = "天命配置", SerializeType = SerializeType.ISourceEntityList, Type = typeof(PetStoneData))]
        public List<PetStoneData> StoneDataList { get; set; }

        [ProtoMember(9), SourceField(Title = "物种编号")]
        public int MobID { get; set; }

        [SourceField(Title = "基础属性表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(AttributeValue)), ProtoMember(10)]
        public List<AttributeValue> BaseAttributeList { get; set; }

        [ProtoMember(11), SourceField(Title = "图标")]
        public string Icon { get; set; }

        [ProtoMember(12), SourceField(Title = "天赋配置", SerializeType = SerializeType.ISourceEntityList, Type = typeof(PetTalentData))]
        public List<PetTalentData> TalentList { get; set; }

        [ProtoMember(13), SourceField(Title = "特殊食物", SerializeType = SerializeType.ISourceEntityList, Type = typeof(FavouriteFood))]
        public List<FavouriteFood> FavouriteFoodList { get; set; }

        [SourceField(Title = "信仰列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(PetFaithData)), ProtoMember(14)]
        public List<PetFaithData> FaithList { get; set; }

        [ProtoMember(15), SourceField(Title = "天神攻击大招")]
        public int AbilityIDAttack { get; set; }

        [ProtoMember(16), SourceField(Title = "能量回复速度", Note = "每秒回复x点")]
        public int EnergyRestore { get; set; }

        /// <summary>
        /// 声音编号
        /// </summary>
        [ProtoMember(17), SourceField(Title = "声音编号")]
        public int SoundID { get; set; }

        /// <summary>
        /// A plain integer list, so it carries no SerializeType or element Type, unlike the entity
        /// lists around it.
        /// </summary>
        [SourceField(Title = "套装列表"), ProtoMember(18)]
        public List<int> SuitList { get; set; }

        [SourceField(Title = "解锁模式", SerializeType = SerializeType.ISourceEntityList, Type = typeof(PetUnlockRequire))]
        [ProtoMember(19)]
        public List<PetUnlockRequire> UnlockRequireList { get; set; }

        /// <summary>
        /// 常规独白
        /// </summary>
        [SourceField(Title = "常规独白"), ProtoMember(20)]
        public int MusicID { get; set; }

        /// <summary>
        /// 天神大招
        /// </summary>
        [SourceField(Title = "天神大招语音"), ProtoMember(21)]
        public int VoiceID { get; set; }

        [SourceField(Title = "专属天命语音"), ProtoMember(22)]
        public int ExclusiveVoiceID { get; set; }

        [SourceField(Title = "召唤天命语音"), ProtoMember(23)]
        public int SummonVoiceID { get; set; }

        [SourceField(Title = "防守天命语音"), ProtoMember(24)]
        public int DefendVoiceID { get; set; }

        [SourceField(Title = "攻击天命语音"), ProtoMember(25)]
        public int AttackVoiceID { get; set; }

        [SourceField(Title = "战术天命语音"), ProtoMember(26)]
        public int TacticsVoiceID { get; set; }

        [SourceField(Title = "天神防守大招"), ProtoMember(28)]
        public int AbilityIDDefend { get; set; }

        [SourceField(Title = "语音配置", SerializeType = SerializeType.ISourceEntityList, Type = typeof(MobVoice)), ProtoMember(29)]
        public List<MobVoice> MobVoiceList { get; set; }

        #region ISource 成员

        /// <summary>
        /// Maps straight onto PetID in both directions, so setting SourceID changes PetID.
        /// </summary>
        public int SourceID
        {
            get
            {
                return PetID;
            }
            set
            {
                PetID = value;
            }
        }

        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        /// <summary>
        /// Fills the Brief of each talent and the Text of each unlock requirement, neither of which
        /// is serialized; it must run after the lists are populated, because entries added later
        /// keep whatever Brief or Text they already had.
        /// </summary>
        public void Initialize()
        {
            LoadTalentBriefText();
            LoadUnlockText();
        }

        /// <summary>
        /// Not stored on the object: each get and set goes directly to TranslateHelper under key
        /// "D" for this source, and Brief, PetTitle and ReleaseText follow the same pattern with
        /// their own keys.
        /// </summary>
        public string Description
        {
            get
            {
                return TranslateHelper.LoadText(this, "D");
            }
            set
            {
                TranslateHelper.SaveText(this, "D", value);
            }
        }

        public string Brief
        {
            get
            {
                return TranslateHelper.LoadText(this, "B");
            }
            set
            {
                TranslateHelper.SaveText(this, "B", value);
            }
        }

        public string PetTitle
        {
            get
            {
                return TranslateHelper.LoadText(this, "PT");
            }
            set
            {
                TranslateHelper.SaveText(this, "PT", value);
            }
        }

        /// <summary>
        /// Keys come from list positions, so a pet with three talents reads TB0, TB1 and TB2;
        /// reordering or removing talents changes which text each talent receives, and an empty
        /// list reads nothing.
        /// </summary>
        public void LoadTalentBriefText()
        {
            for (int i = 0; i < TalentList.Count; i++)
            {
                TalentList[i].Brief = TranslateHelper.LoadText(this, string.Concat("TB", i));
            }
        }

        /// <summary>
        /// Same position-based scheme with the UT prefix: the second unlock entry receives the text
        /// stored under UT1.
        /// </summary>
        public void LoadUnlockText()
        {
            for (int i = 0; i < UnlockRequireList.Count; i++)
            {
                UnlockRequireList[i].Text = TranslateHelper.LoadText(this, string.Concat("UT", i));
            }
        }

        /// <summary>
        /// Writes each Brief back under the same TB-plus-index keys that LoadTalentBriefText reads,
        /// so saving and loading must see the talents in the same order.
        /// </summary>
        public void SaveTalentBriefText()
        {
            for (int i = 0; i < TalentList.Count; i++)
            {
                TranslateHelper.SaveText(this, string.Concat("TB", i), TalentList[i].Brief);
            }
        }

        public string ReleaseText
        {
            get
            {
                return TranslateHelper.LoadText(this, "RT");
            }
            set
            {
                TranslateHelper.SaveText(this, "RT", value);
            }
        }
    }


    [ProtoContract]
    public class PetLevelData : ISourceEntity
    {
        public PetLevelData()
        {
            AttributeTable = new List<AttributeValue>();
        }

        [ProtoMember(1)]
        public int Level { get; set; }

        [ProtoMember(2)]
        public List<AttributeValue> AttributeTable { get; set; }

        /// <summary>
        /// Writes the level, a '$', each attribute's own string form followed by '*', then a
        /// closing '$': level 5 with attributes serialized as a and b becomes "5$a*b*$". An
        /// attribute's string form therefore must not contain '$' or '*'.
        /// </summary>
        public string Serialize()
        {
            var builder = new StringBuilder();
            builder.Append(Level).Append('$');
            foreach (var attr in AttributeTable)
            {
                builder.Append(attr.Serialize()).Append('*');
            }
            builder.Append('$');
            return builder.ToString();
        }

        /// <summary>
        /// Splitting "5$a*b*$" on '$' gives "5", "a*b*" and an empty tail; only the first two parts
        /// are read, and the second is split on '*' into attribute strings for SerializationHelper
        /// to rebuild.
        /// </summary>
        public void Deserialize(string data)
        {
            var array = data.Split( '$');
            Level = array.GetInt(0);
            AttributeTable = SerializationHelper.DeserializeEntityList<AttributeValue>(array.Get(1).SplitTrim("*").ToList());
        }
    }

    /// <summary>
    /// One stone slot of a pet: its position, the quest it requires, the stone it unlocks and a
    /// gear-type restriction.
    /// </summary>
    [ProtoContract]
    public class PetStoneData : ISourceEntity
    {
        public PetStoneData() { }

        /// <summary>
        /// 天命位置
        /// </summary>
        [ProtoMember(1)]
        public int Position { get; set; }

        /// <summary>
        /// 完成任务
        /// </summary>
        [ProtoMember(2)]
        public int RequireQuestID { get; set; }

        /// <summary>
        /// Looks the stone up in SourceCache by UnlockStoneID and returns an empty string when the
        /// lookup gives null.
        /// </summary>
        public string StoneName
        {
            get
            {
                return SourceCache<StoneSource>.GetSource(UnlockStoneID) == null ?
                string.Empty : SourceCache<StoneSource>.GetSource(UnlockStoneID).Name;
            }
        }

        /// <summary>
        /// Unlike StoneName, this passes the lookup result through unchanged, so callers must
        /// handle null for an unknown stone ID.
        /// </summary>
        public StoneSource Data
        {
            get { return SourceCache<StoneSource>.GetSource(UnlockStoneID); }
        }

        /// <summary>
        /// 天命ID
        /// </summary>
        [ProtoMember(3)]
        public int UnlockStoneID { get; set; }

        /// <summary>
        /// 天命颜色限制
        /// </summary>
        [ProtoMember(4)]
        public StoneGearType RequireGearType { get; set; }

        /// <summary>
        /// Writes four fields, each followed by '$', with the gear type as its integer value:
        /// position 1, quest 0, stone 205 and gear type 2 give "1$0$205$2$".
        /// </summary>
        public string Serialize()
        {
            var builder = new StringBuilder();
            builder.Append(Position).Append('$');
            builder.Append(RequireQuestID).Append('$');
            builder.Append(UnlockStoneID).Append('$');
            builder.Append((int)RequireGearType).Append('$');
            return builder.ToString();
        }

        /// <summary>
        /// Reads indices 0 to 3 in the order Serialize writes them; the empty part after the
        /// trailing '$' is not read.
        /// </summary>
        public void Deserialize(string data)
        {
            var array = data.Split( '$');
            Position = array.GetInt(0);
            RequireQuestID = array.GetInt(1);
            UnlockStoneID = array.GetInt(2);
            RequireGearType = array.GetEnum<StoneGearType>(3);
        }
    }

    [ProtoContract]
    public class PetTalentData : ISourceEntity
    {
        public PetTalentData() { }
        /// <summary>
        /// 天赋ID
        /// </summary>
        [ProtoMember(1)]
        public int ID { get; set; }

        /// <summary>
        /// 开启等级
        /// </summary>
        [ProtoMember(2)]
        public int Level { get; set; }

        /// <summary>
        /// 要求爱兽等级
        /// </summary>
        [ProtoMember(3)]
        public int RequirePetLevel { get; set; }

        /// <summary>
        /// 技能ID
        /// </summary>
        [ProtoMember(4)]
        public int AbilityID { get; set; }

        /// <summary>
        /// 技能等级
        /// </summary>
        [ProtoMember(5)]
        public int AbilityLevel { get; set; }

        [ProtoMember(6)]
        public string Icon { get; set; }

        [ProtoMember(7)]
        public Rarity Rarity { get; set; }

        /// <summary>
        /// Carried only by protobuf; the string form below does not include it.
        /// </summary>
        [ProtoMember(8)]
        public int Order { get; set; }

        /// <summary>
        /// Has no ProtoMember and is not in the string form; PetSource.LoadTalentBriefText fills it
        /// and SaveTalentBriefText writes it back.
        /// </summary>
        public string Brief { get; set; }

        /// <summary>
        /// Seven fields in order, each followed by '$'; Icon is written as is, so it must not
        /// contain '$' or the fields after it would be read from the wrong positions.
        /// </summary>
        public string Serialize()
        {
            var builder = new StringBuilder();
            builder.Append(ID).Append('$');
            builder.Append(Level).Append('$');
            builder.Append(RequirePetLevel).Append('$');
            builder.Append(AbilityID).Append('$');
            builder.Append(AbilityLevel).Append('$');
            builder.Append(Icon).Append('$');
            builder.Append((int)Rarity).Append('$');
            return builder.ToString();
        }

        /// <summary>
        /// Index 5 is read as text and index 6 as the Rarity enum, mirroring the write order; Order
        /// and Brief keep their current values.
        /// </summary>
        public void Deserialize(string data)
        {
            var array = data.Split( '$');
            ID = array.GetInt(0);
            Level = array.GetInt(1);
            RequirePetLevel = array.GetInt(2);
            AbilityID = array.GetInt(3);
            AbilityLevel = array.GetInt(4);
            Icon = array.Get(5);
            Rarity = array.GetEnum<Rarity>(6);
        }
    }

    [ProtoContract]
    public class PetFaithData : ISourceEntity
    {
        public PetFaithData() { }
        /// <summary>
        /// 信仰ID
        /// </summary>
        [ProtoMember(1)]
        public int AbilityID { get; set; }

        /// <summary>
        /// 最高等级
        /// </summary>
        [ProtoMember(2)]
        public int MaxLevel { get; set; }

        /// <summary>
        /// 开启等级
        /// </summary>
        [ProtoMember(3)]
        public int ReleaseLevel { get; set; }

        /// <summary>
        /// Three integers, each followed by '$', read back by position in Deserialize.
        /// </summary>
        public string Serialize()
        {
            var builder = new StringBuilder();
            builder.Append(AbilityID).Append('$');
            builder.Append(MaxLevel).Append('$');
            builder.Append(ReleaseLevel).Append('$');
            return builder.ToString();
        }

        public void Deserialize(string data)
        {
            var array = data.Split( '$');
            AbilityID = array.GetInt(0);
            MaxLevel = array.GetInt(1);
            ReleaseLevel = array.GetInt(2);
        }
    }

    [ProtoContract]
    public class PetUnlockRequire : ISourceEntity
    {
        public PetUnlockRequire()
        {
        }

        [ProtoMember(1)]
        public UnlockMode Mode { get; set; }

        //任务ID 或者 商品ID
        [ProtoMember(2)]
        public string Value { get; set; }

        /// <summary>
        /// Kept only in protobuf; the string form below holds Mode and Value alone.
        /// </summary>
        [ProtoMember(3)]
        public int ID { get; set; }


        /// <summary>
        /// Filled by PetSource.LoadUnlockText from the UT key that matches this entry's list index.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Mode is written as its integer value, then Value as a string, each followed by '$';
        /// Value therefore must not contain '$'.
        /// </summary>
        public string Serialize()
        {
            var builder = new StringBuilder();
            builder.Append((int)(Mode)).Append('$');
            builder.Append(Value).Append('$');
            return builder.ToString();
        }

        public void Deserialize(string data)
        {
            var array = data.Split('$');
            Mode = array.GetEnum<UnlockMode>(0);
            // A missing second part falls back to an empty string instead of null.
            Value = array.GetString(1, string.Empty);
        }
    }
}
