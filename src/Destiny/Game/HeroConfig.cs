/*
 * Defines protobuf-serializable hero configuration records and the small entries they carry.
 * HeroSource stores numeric and list fields directly, resolves related records such as mob, basic
 * role and abilities by ID through SourceCache on each access, and reads and writes its localized
 * texts through TranslateHelper under short keys. The entry types (abilities, foods, recipes,
 * traits) also have a caret-separated text form via Serialize and Deserialize, read back by field
 * position. Trait texts are not part of that text form, so Initialize must run after TraitList is
 * filled for LoadTraitText to attach them by list index.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using System.Linq;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// Each ProtoMember number identifies a property in the protobuf binary form, so an existing
    /// number must stay on the same property when members are added, renamed or reordered, or
    /// previously saved data will load into the wrong fields.
    /// </summary>
    [ProtoContract]
    public class HeroSource : ILanguage, ISource, IHero
    {
        /// <summary>
        /// Creates the list members up front so code that walks them, such as LoadTraitText looping
        /// over TraitList.Count, can run on a freshly constructed record before any data is loaded
        /// into it.
        /// </summary>
        public HeroSource()
        {
            RankAbilityList = new List<RoleAbility>();
            TextList = new List<TagText>();
            ProduceRequireItemList = new List<MaterialItem>();
            ProduceRequireValueList = new List<GameValue>();
            WikiFromList = new List<Redirection>();
            RoleList = new List<int>();
            FavouriteFoodList = new List<FavouriteFood>();
            TraitList = new List<HeroTrait>();
            ListFashionID = new List<int>();
            AwakenAttributeTable = new List<RankAttributeValue>();
            AwakenAbilityList = new List<int>();
            FeatureList = new List<int>();
        }
        [ProtoMember(1), SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }

        [ProtoMember(2), SourceField(Title = "英雄编号")]
        public int HeroID { get; set; }

        [ProtoMember(3), SourceField(Title = "名称")]
        public string Name { get; set; }

        [ProtoMember(4), SourceField(Title = "物种编号")]
        public int MobID { get; set; }

        [ProtoMember(5), SourceField(Title = "语言列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [ProtoMember(6), SourceField(Title = "性别")]
        public Gender Gender { get; set; }

        [ProtoMember(7), SourceField(Title = "基础职业")]
        public int BasicRoleID { get; set; }

        [ProtoMember(8), SourceField(Title = "初始星级")]
        public int InitialStarLevel { get; set; }

        [ProtoMember(9), SourceField(Title = "技能列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(RoleAbility))]
        public List<RoleAbility> RankAbilityList { get; set; }

        [ProtoMember(10), SourceField(Title = "碎片物品ID")]
        public int FragmentItemID { get; set; }

        [ProtoMember(11), SourceField(Title = "碎片物品数量")]
        public int FragmentItemNumber { get; set; }

        [ProtoMember(12), SourceField(Title = "英雄种族")]
        public Race Race { get; set; }

        [ProtoMember(13), SourceField(Title = "金色图鉴所需数量")]
        public int GoldenWikiNumber { get; set; }

        [ProtoMember(14), SourceField(Title = "特性列表")]
        public List<int> FeatureList { get; set; }

        [ProtoMember(15), SourceField(Title = "产出数量")]
        public int ProduceNumber { get; set; }

        [ProtoMember(16), SourceField(Title = "产出时间", Note = "秒")]
        public int ProduceDuration { get; set; }

        [ProtoMember(17), SourceField(Title = "产出需求数值列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(GameValue))]
        public List<GameValue> ProduceRequireValueList { get; set; }

        [ProtoMember(18), SourceField(Title = "产出需求道具列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(MaterialItem))]
        public List<MaterialItem> ProduceRequireItemList { get; set; }

        [ProtoMember(19), SourceField(Title = "图鉴路径，不填则等于HeroID")]
        public string WikiPath { get; set; }

        [ProtoMember(20), SourceField(Title = "图鉴来源", SerializeType = SerializeType.ISourceEntityList, Type = typeof(Redirection))]
        public List<Redirection> WikiFromList { get; set; }

        [ProtoMember(21), SourceField(Title = "命盘ID")]
        public int LifeChartID { get; set; }

        [ProtoMember(22), SourceField(Title = "职业列表")]
        public List<int> RoleList { get; set; }

        [ProtoMember(23), SourceField(Title = "喜爱食物", SerializeType = SerializeType.ISourceEntityList, Type = typeof(FavouriteFood))]
        public List<FavouriteFood> FavouriteFoodList { get; set; }

        [ProtoMember(24), SourceField(Title = "年龄")]
        public int Age { get; set; }

        [ProtoMember(25), SourceField(Title = "所属王国")]
        public int Nation { get; set; }

        [ProtoMember(26), SourceField(Title = "所属单位")]
        public int Category { get; set; }

        [ProtoMember(27), SourceField(Title = "评分列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(HeroTrait))]
        public List<HeroTrait> TraitList { get; set; }

        [ProtoMember(28), SourceField(Title = "图鉴顺序")]
        public int Order { get; set; }

        [ProtoMember(29), SourceField(Title = "头衔")]
        public string Title_Old { get; set; }

        [ProtoMember(30), SourceField(Title = "全称")]
        public string FullName_Old { get; set; }

        [ProtoMember(31), SourceField(Title = "初始装备列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(MaterialItem))]
        public List<MaterialItem> InitialEquipList { get; set; }

        [ProtoMember(32), SourceField(Title = "初始命盘等级")]
        public int InitialLifeChartLevel { get; set; }

        [ProtoMember(33), SourceField(Title = "英雄的对应品质颜色")]
        public Rarity Rarity { get; set; }

        [ProtoMember(34), SourceField(Title = "时装列表")]
        public List<int> ListFashionID { get; set; }

        [ProtoMember(35), SourceField(Title = "每个碎片万能碎片数量")]
        public int OmensFragmentNumber { get; set; }

        [ProtoMember(36), SourceField(Title = "解锁头像编号")]
        public int AvatarID { get; set; }

        [ProtoMember(37), SourceField(Title = "是否开放觉醒")]
        public bool EnableAwaken { get; set; }

        [ProtoMember(38), SourceField(Title = "觉醒持续时间", Note = "小时")]
        public int AwakenDuration { get; set; }

        [ProtoMember(39), SourceField(Title = "觉醒属性表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(RankAttributeValue))]
        public List<RankAttributeValue> AwakenAttributeTable { get; set; }

        [ProtoMember(40), SourceField(Title = "最大觉醒阶段")]
        public int AwakenMaxRank { get; set; }

        [ProtoMember(41), SourceField(Title = "觉醒技能列表")]
        public List<int> AwakenAbilityList { get; set; }
        #region ISource

        /// <summary>
        /// Another name for HeroID: reading returns HeroID and writing overwrites it, so the ID
        /// used by ISource consumers and the hero's own ID always hold the same value.
        /// </summary>
        public int SourceID
        {
            get 
            {
                return HeroID;
            }
            set
            {
                HeroID = value;
            }
        }
        public string SourceName
        {
            get { return Name; }
        }
        /// <summary>
        /// Only trait texts are pulled in here, so TraitList must already contain its entries when
        /// this runs; traits added later get no text until LoadTraitText is called again.
        /// </summary>
        public void Initialize()
        {
            LoadTraitText();
        }

        #endregion
        #region ILanguage

        /// <summary>
        /// Not a stored member: both accessors go through TranslateHelper with this record and the
        /// key "HT", so the value never appears among the ProtoMember fields. FullName,
        /// Description, Brief and Trait follow the same pattern with their own keys, and Title_Old
        /// and FullName_Old are separate stored members.
        /// </summary>
        public string Title
        {
            get { return TranslateHelper.LoadText(this, "HT"); }
            set { TranslateHelper.SaveText(this, "HT", value); }
        }
        public string FullName
        {
            get { return TranslateHelper.LoadText(this, "FN"); }
            set { TranslateHelper.SaveText(this, "FN", value); }
        }
        public string Description
        {
            get { return TranslateHelper.LoadText(this, "D"); }
            set { TranslateHelper.SaveText(this, "D", value); }
        }
        public string Brief
        {
            get { return TranslateHelper.LoadText(this, "B"); }
            set { TranslateHelper.SaveText(this, "B", value); }
        }
        #endregion
        /// <summary>
        /// Looked up in SourceCache by MobID on every read rather than kept on the record, so a
        /// changed MobID takes effect immediately; BasicRole works the same way with BasicRoleID.
        /// </summary>
        public MobSource MobData
        {
            get
            {
                return SourceCache<MobSource>.GetSource(MobID);
            }
        }
        public BasicRoleSource BasicRole
        {
            get
            {
                return SourceCache<BasicRoleSource>.GetSource(BasicRoleID);
            }
        }
        public string Trait
        {
            get { return TranslateHelper.LoadText(this, "T"); }
            set { TranslateHelper.SaveText(this, "T", value); }
        }
        /// <summary>
        /// Trait text is keyed by list position: with three traits, entries 0, 1 and 2 read keys
        /// "TT0", "TT1" and "TT2". Reordering or removing traits therefore pairs them with
        /// different texts unless SaveTraitText is run after the change.
        /// </summary>
        public void LoadTraitText()
        {
            for (int i = 0; i < TraitList.Count; i++)
            {
                TraitList[i].TraitText = TranslateHelper.LoadText(this, "TT" + i);
            }
        }
        /// <summary>
        /// Mirror of LoadTraitText, writing each TraitText under "TT" plus its index; keys for
        /// indexes at or beyond the current count are not touched.
        /// </summary>
        public void SaveTraitText()
        {
            for (int i = 0; i < TraitList.Count; i++)
            {
                TranslateHelper.SaveText(this, "TT" + i, TraitList[i].TraitText);
            }
        }

        /// <summary>
        /// Builds a new Hero_UI on each call, always with HeroUIType.Normal.
        /// </summary>
        public object ToUIData()
        {
            return new Hero_UI(this, HeroUIType.Normal);
        }
    }
    /// <summary>
    /// One ability entry of a hero; ReleaseLevel and Order are kept as plain numbers, and only
    /// AbilityID links to another record.
    /// </summary>
    [ProtoContract]
    public class RoleAbility : ISourceEntity
    {
        public RoleAbility()
        {
        }
        [ProtoMember(1)]
        public int AbilityID { get; set; }
        /// <summary>
        /// Returns an empty string instead of null when no AbilitySource exists for AbilityID; a
        /// found record is fetched twice, once for the null check and once for its Name.
        /// </summary>
        public string AbilityName
        {
            get
            {
                return SourceCache<AbilitySource>.GetSource(AbilityID) == null
                    ? string.Empty
                    : SourceCache<AbilitySource>.GetSource(AbilityID).Name;
            }
        }
        [ProtoMember(2)]
        public int Order { get; set; }
        [ProtoMember(3)]
        public int ReleaseLevel { get; set; }
        #region ISourceEntity

        /// <summary>
        /// Text form is "AbilityID^Order^ReleaseLevel", for example 1203^2^5.
        /// </summary>
        public string Serialize()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(AbilityID).Append("^");
            stringBuilder.Append(Order).Append("^");
            stringBuilder.Append(ReleaseLevel);
            return stringBuilder.ToString();
        }
        /// <summary>
        /// Reads fields strictly by position from the "^"-split, trimmed parts, so the order must
        /// match Serialize: index 0 is AbilityID, 1 is Order, 2 is ReleaseLevel.
        /// </summary>
        public void Deserialize(string data)
        {
            String[] Datas = StringHelper.SplitTrim(data, "^");
            AbilityID = LinqHelper.GetInt(Datas, 0);
            Order = LinqHelper.GetInt(Datas, 1);
            ReleaseLevel = LinqHelper.GetInt(Datas, 2);
        }

        #endregion
        public AbilitySource Data
        {
            get
            {
                return SourceCache<AbilitySource>.GetSource(AbilityID);
            }
        }
    }
    /// <summary>
    /// A liked item and its value; ItemName falls back to an empty string when ItemID has no
    /// ItemSource.
    /// </summary>
    [ProtoContract]
    public class FavouriteFood : ISourceEntity
    {
        public FavouriteFood()
        {
        }
        [ProtoMember(1)]
        public int ItemID { get; set; }
        [ProtoMember(2)]
        public int Value { get; set; }
        public string ItemName
        {
            get { return SourceCache<ItemSource>.GetSource(ItemID) != null ? SourceCache<ItemSource>.GetSource(ItemID).Name : string.Empty; }
        }
        #region ISourceEntity

        /// <summary>
        /// Text form is "ItemID^Value", for example ItemID 5001 with Value 3 gives 5001^3, which
        /// Deserialize splits back into the same two fields.
        /// </summary>
        public string Serialize()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(ItemID).Append("^");
            stringBuilder.Append(Value);
            return stringBuilder.ToString();
        }
        public void Deserialize(string data)
        {
            String[] Datas = StringHelper.SplitTrim(data, "^");
            ItemID = LinqHelper.GetInt(Datas, 0);
            Value = LinqHelper.GetInt(Datas, 1);
        }

        #endregion
    }

    /// <summary>
    /// Same two-field layout as FavouriteFood, "RecipeID^ExtraRatio", with RecipeName looked up in
    /// the RecipeSource cache.
    /// </summary>
    [ProtoContract]
    public class FavouriteRecipe : ISourceEntity
    {
        public FavouriteRecipe()
        {
        }
        [ProtoMember(1)]
        public int RecipeID { get; set; }
        [ProtoMember(2)]
        public int ExtraRatio { get; set; }
        public string RecipeName
        {
            get { return SourceCache<RecipeSource>.GetSource(RecipeID) != null ? SourceCache<RecipeSource>.GetSource(RecipeID).Name : string.Empty; }
        }
        #region ISourceEntity

        public string Serialize()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(RecipeID).Append("^");
            stringBuilder.Append(ExtraRatio);
            return stringBuilder.ToString();
        }
        public void Deserialize(string data)
        {
            String[] Datas = StringHelper.SplitTrim(data, "^");
            RecipeID = LinqHelper.GetInt(Datas, 0);
            ExtraRatio = LinqHelper.GetInt(Datas, 1);
        }

        #endregion
    }

    /// <summary>
    /// TraitText is a ProtoMember here, but in the caret text form only Score travels; the text is
    /// carried by the owning HeroSource under its "TT" index keys.
    /// </summary>
    [ProtoContract]
    public class HeroTrait : ISourceEntity
    {
        public HeroTrait()
        {
        }
        [ProtoMember(1)]
        public string TraitText { get; set; }
        [ProtoMember(2)]
        public int Score { get; set; }
        #region ISourceEntity

        /// <summary>
        /// Writes only Score plus a trailing caret, for example Score 80 gives "80^"; Deserialize
        /// reads just the first field back.
        /// </summary>
        public string Serialize()
        {
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append(Score).Append("^");
            return stringBuilder.ToString();
        }
        public void Deserialize(string data)
        {
            String[] Datas = StringHelper.SplitTrim(data, "^");
            Score = LinqHelper.GetInt(Datas, 0);
        }

        #endregion
    }
    /// <summary>
    /// A hero candidate for random selection through IRandom; Data resolves the HeroSource from
    /// SourceCache on every access.
    /// </summary>
    public class RandomHero : IRandom
    {
        public RandomHero() { }
        public RandomHero(int heroID, int chance)
        {
            HeroID = heroID;
            Chance = chance;
        }
        public int HeroID { get; set; }
        public int Chance { get; set; }
        public HeroSource Data { get { return SourceCache<HeroSource>.GetSource(HeroID); } }
    }
}
