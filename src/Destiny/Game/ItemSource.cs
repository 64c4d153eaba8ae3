/*
 * Holds the static definition of one item: identity, texts, rarity, price, links to other tables
 * by ID (role, wanted poster, magic crystal, hero, pet and more) and the attribute, material,
 * refine, potential and breakthrough lists. Fields carry protobuf tags for binary storage and
 * SourceField titles for table editing. The translated description and brief are not members; they
 * are read and written through TranslateHelper under fixed keys. Linked records are resolved from
 * SourceCache on each property read, and EquipOrder and Brief derive their values from stored
 * fields.
 */
namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract]
    public class ItemSource : ILanguage, ISource
    {
        /// <summary>
        /// Starts the text, source, attribute, material, refine, potential and breakthrough lists
        /// empty rather than null.
        /// </summary>
        public ItemSource()
        {
            this.TextList = new List<TagText>();
            this.FromList = new List<Redirection>();
            this.AttributeTable = new List<AttributeValue>();
            this.MaterialList = new List<MaterialItem>();
            this.RefineAttributeList = new List<AttributeValue>();
            this.PotentialList = new List<EquipPotential>();
            this.BreakthroughItemList = new List<ItemReward>();
        }

        /// <summary>
        /// Protobuf tag numbers identify fields in stored binary data, so an existing tag must not
        /// be renumbered or reused for another field. The hex and decimal tags here continue one
        /// sequence, for example 0x10 is 16.
        /// </summary>
        [ProtoMember(1), SourceField(Title="版本号")]
        public int SourceVersion { get; set; }
        [SourceField(Title="物品编号"), ProtoMember(2)]
        public int ItemID { get; set; }
        [SourceField(Title="物品名称"), ProtoMember(3)]
        public string Name { get; set; }
        [SourceField(Title="文字列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(TagText)), ProtoMember(4)]
        public List<TagText> TextList { get; set; }
        [ProtoMember(5), SourceField(Title="图标")]
        public string Icon { get; set; }
        [ProtoMember(7), SourceField(Title="来源", SerializeType=SerializeType.ISourceEntityList, Type=typeof(Redirection))]
        public List<Redirection> FromList { get; set; }
        [ProtoMember(8), SourceField(Title="品质")]
        public Rarity Rarity { get; set; }
        [ProtoMember(9), SourceField(Title="售价")]
        public int Price { get; set; }
        [ProtoMember(10), SourceField(Title="是否可消耗")]
        public bool IsConsumable { get; set; }
        [SourceField(Title="需求等级"), ProtoMember(11)]
        public int RequireLevel { get; set; }
        [ProtoMember(12), SourceField(Title="物品类型")]
        public Destiny.Game.ItemType Type { get; set; }
        [ProtoMember(13), SourceField(Title="效果列表", SerializeType=SerializeType.ISourceEntity, Type=typeof(GameEffect))]
        public GameEffect Effect { get; set; }
        [SourceField(Title="属性列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(AttributeValue)), ProtoMember(14)]
        public List<AttributeValue> AttributeTable { get; set; }
        [SourceField(Title="合成需要材料列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(MaterialItem)), ProtoMember(15)]
        public List<MaterialItem> MaterialList { get; set; }
        /// <summary>
        /// Unlike its neighbours it has a protobuf tag but no SourceField attribute.
        /// </summary>
        [ProtoMember(0x10)]
        public int ForgeCost { get; set; }
        [ProtoMember(0x11), SourceField(Title="对应线索ID")]
        public int ThreadID { get; set; }
        [ProtoMember(0x12), SourceField(Title="对应魔晶ID")]
        public int StoneID { get; set; }
        [ProtoMember(0x13), SourceField(Title="图鉴ID")]
        public int WikiID { get; set; }
        [ProtoMember(20), SourceField(Title="限制职业")]
        public int BasicRoleID { get; set; }
        [SourceField(Title="装备部位"), ProtoMember(0x15)]
        public EquipPosition EquipPosition { get; set; }
        [ProtoMember(0x16), SourceField(Title="分解获得铸币")]
        public int DecomposeGain { get; set; }
        [ProtoMember(0x17), SourceField(Title="对应声望ID")]
        public int ReputationID { get; set; }
        [ProtoMember(0x18), SourceField(Title="对应食谱ID")]
        public int MealID { get; set; }
        [SourceField(Title="对应英雄ID"), ProtoMember(0x19)]
        public int HeroID { get; set; }
        [ProtoMember(0x1a), SourceField(Title="对应宠物ID")]
        public int PetID { get; set; }
        /// <summary>
        /// Free text whose meaning depends on Type; for Equip and MoJing items EquipOrder parses it
        /// as an integer.
        /// </summary>
        [SourceField(Title="相关数值"), ProtoMember(0x1b)]
        public string RelatedValue { get; set; }
        [SourceField(Title="精炼属性表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(AttributeValue)), ProtoMember(0x1c)]
        public List<AttributeValue> RefineAttributeList { get; set; }
        [ProtoMember(0x1d), SourceField(Title="潜能列表", SerializeType=SerializeType.ISourceEntityList, Type=typeof(EquipPotential))]
        public List<EquipPotential> PotentialList { get; set; }
        [ProtoMember(30), SourceField(Title="头像编号")]
        public int AvatarID { get; set; }
        [SourceField(Title="可以用于合成道具", Note="方便服务器索引"), ProtoMember(0x1f)]
        public List<int> CanForgeItemList { get; set; }
        [SourceField(Title="排序值1"), ProtoMember(0x20)]
        public int OrderValue1 { get; set; }
        [ProtoMember(0x21), SourceField(Title="排序值2")]
        public int OrderValue2 { get; set; }
        [ProtoMember(0x22), SourceField(Title="魔晶编号")]
        public int MoJingID { get; set; }
        [ProtoMember(0x23), SourceField(Title="技能编号")]
        public int AbilityID { get; set; }
        [ProtoMember(0x24), SourceField(Title="对应秘境")]
        public int MiJingID { get; set; }
        [ProtoMember(0x25), SourceField(Title="时装编号")]
        public int FashionID { get; set; }
        [SourceField(Title="货币类型"), ProtoMember(0x26)]
        public GameValueType GameValueType { get; set; }
        [SourceField(Title="是否副本专属掉落"), ProtoMember(0x27)]
        public bool IsCopyDroped { get; set; }
        [ProtoMember(40), SourceField(Title="根编号")]
        public int RootID { get; set; }
        [SourceField(Title="是否高级装备", Note="通过改造获得"), ProtoMember(0x29)]
        public bool IsRareEquip { get; set; }
        [SourceField(Title="可突破次数"), ProtoMember(0x2a)]
        public int BreakthroughTimes { get; set; }
        [SourceField(Title="突破道具", SerializeType=SerializeType.ISourceEntityList, Type=typeof(ItemReward)), ProtoMember(0x2b)]
        public List<ItemReward> BreakthroughItemList { get; set; }
        [ProtoMember(0x2c), SourceField(Title="任务编号")]
        public int QuestID { get; set; }
        [ProtoMember(0x2d), SourceField(Title="通缉令编号")]
        public int WantedID { get; set; }
        /// <summary>
        /// Its Note gives the unit as minutes.
        /// </summary>
        [SourceField(Title="生效时间", Note="分钟"), ProtoMember(0x2e)]
        public int ExpiredTime { get; set; }
        [ProtoMember(0x2f), SourceField(Title="收藏品编号")]
        public int CollectionID { get; set; }
        /// <summary>
        /// A double, unlike the other numeric fields, so it can hold a fractional ratio.
        /// </summary>
        [ProtoMember(0x30), SourceField(Title="强化金币消耗系数")]
        public double RefineCostRatio { get; set; }

        /// <summary>
        /// The ISource identity maps straight onto ItemID, so setting SourceID renumbers the item
        /// itself.
        /// </summary>
        public int SourceID
        {
            get
            {
                return this.ItemID;
            }
            set
            {
                this.ItemID = value;
            }
        }

        public string SourceName
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Left empty: no derived state is built after loading.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// The text lives under key "D" through TranslateHelper, not in a field of this class.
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

        /// <summary>
        /// Key "B" holds the brief. A non-empty brief is returned wrapped in curly quotes, so
        /// stored abc reads back as “abc”, while null or empty text is returned unchanged. The
        /// setter stores the raw text without quotes.
        /// </summary>
        public string Brief
        {
            get
            {
                string text = TranslateHelper.LoadText(this, "B");
                return (string.IsNullOrEmpty(text) ? text : $"“{TranslateHelper.LoadText(this, "B")}”");
            }
            set
            {
                TranslateHelper.SaveText(this, "B", value);
            }
        }

        /// <summary>
        /// Sort order for equipment and magic-crystal items, taken from RelatedValue. An empty
        /// RelatedValue gives 1, and so does any other item type. For example, RelatedValue "3" on
        /// an Equip item yields 3. int.Parse throws FormatException when the text is not an
        /// integer.
        /// </summary>
        public int EquipOrder
        {
            get
            {
                if ((this.Type == Destiny.Game.ItemType.Equip) || (this.Type == Destiny.Game.ItemType.MoJing))
                {
                    return (string.IsNullOrEmpty(this.RelatedValue) ? 1 : int.Parse(this.RelatedValue));
                }
                return 1;
            }
        }

        /// <summary>
        /// These properties resolve their IDs through SourceCache on every read instead of holding
        /// a reference, so a changed ID takes effect at once.
        /// </summary>
        public Destiny.Game.BasicRoleSource BasicRoleData
        {
            get
            {
                return SourceCache<Destiny.Game.BasicRoleSource>.GetSource(this.BasicRoleID);
            }
        }

        public WantedSource WantedData
        {
            get
            {
                return SourceCache<WantedSource>.GetSource(this.WantedID);
            }
        }

        public MoJingSource MoJingData
        {
            get
            {
                return SourceCache<MoJingSource>.GetSource(this.MoJingID);
            }
        }

        /// <summary>
        /// The fighting power this equip gives, as FightingHelper computes it.
        /// </summary>
        public int GetCalFighting()
        {
            return FightingHelper.GetFighting(this);
        }
    }
}
