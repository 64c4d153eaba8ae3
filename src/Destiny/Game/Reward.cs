/*
 * Defines reward records at three stages. RewardSource is the configured reward keyed by RewardID.
 * Reward is a granted instance with its own value and item lists, flags, expiry time, title and
 * content text and a Guid. RewardHistory keeps daily and total counts per RewardID. Items inside
 * rewards are described by ItemReward or ItemRewardWithChance; both serialize to '^'-separated
 * text and resolve names through SourceCache<ItemSource>. Reward and RewardHistory do not hold a
 * RewardSource; their Data property fetches it from SourceCache<RewardSource> by RewardID on each
 * access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Destiny.Core;
using Destiny.Framework;

using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class RewardSource : ISource, IReward
    {
        #region 构造函数
        /// <summary>
        /// Both configured lists start empty, so a new source can be enumerated and RewardItemList
        /// can convert an empty list.
        /// </summary>
        public RewardSource()
        {
            RewardValueList = new List<GameValue>();
            RewardItemRewardList = new List<ItemReward>();
        }
        #endregion

        #region [Property]SourceVersion
        /// <summary>
        /// 资源版本号
        /// </summary>
        [ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public int SourceVersion { get; set; }
        #endregion

        #region [Property]RewardID
        /// <summary>
        /// 奖励编号
        /// </summary>
        [SourceField(Title = "奖励编号")]
        [ProtoMember(2)]
        public int RewardID { get; set; }
        #endregion 

        #region [Property]Name
        /// <summary>
        /// 奖励名称
        /// </summary>
        [SourceField(Title = "奖励名称")]
        [ProtoMember(3)]
        public string Name { get; set; }
        #endregion

        #region [Property]CompareValue
        /// <summary>
        /// 特征值
        /// </summary>
        [ProtoMember(4)]
        [SourceField(Title = "特征值")]
        public int CompareValue { get; set; }
        #endregion

        #region [Property]Type
        /// <summary>
        /// 奖励类型
        /// </summary>
        [SourceField(Title = "奖励类型")]
        [ProtoMember(5)]
        public RewardType Type { get; set; }
        #endregion

        #region RewardValueList
        /// <summary>
        /// 奖励值列表
        /// </summary>
        [SourceField(Title = "奖励值列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(GameValue))]
        [ProtoMember(6)]
        public List<GameValue> RewardValueList { get; set; }
        #endregion

        #region RewardItemList
        /// <summary>
        /// 奖励物品列表
        /// </summary>
        [SourceField(Title = "奖励物品列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward))]
        [ProtoMember(7)]
        public List<ItemReward> RewardItemRewardList { get; set; }
        #endregion

        #region [Property]MaxDailyNumber
        /// <summary>
        /// 每日最大领取数
        /// </summary>
        [ProtoMember(8)]
        [SourceField(Title = "每日最大领取数")]
        public int MaxDailyNumber { get; set; }
        #endregion

        #region [Property]MaxTotalNumber
        /// <summary>
        /// 最大领取总数
        /// </summary>
        [SourceField(Title = "最大领取总数")]
        [ProtoMember(9)]
        public int MaxTotalNumber { get; set; }
        #endregion

        #region [Property]MaxStackNumber
        /// <summary>
        /// 最大同时存在数
        /// </summary>
        [SourceField(Title = "最大同时存在数")]
        [ProtoMember(10)]
        public int MaxStackNumber { get; set; }
        #endregion

        #region [Property]IsDirectReward
        /// <summary>
        /// 是否为直接奖励
        /// </summary>
        [ProtoMember(11)]
        [SourceField(Title = "是否为直接奖励")]
        public bool IsDirectReward { get; set; }
        #endregion

        #region [Property]EnableCombineReward
        /// <summary>
        /// 是否允许合并奖励
        /// </summary>
        [SourceField(Title = "允许合并奖励")]
        [ProtoMember(12)]
        public bool EnableCombineReward { get; set; }
        #endregion

        #region [Property]RelatedValue
        /// <summary>
        /// 与该奖励相关联的值
        /// </summary>
        [ProtoMember(13)]
        [SourceField(Title = "关联值")]
        public int RelatedValue { get; set; }
        #endregion

        #region [Property]IsTradable
        /// <summary>
        /// 是否可交易
        /// </summary>
        public bool IsTradable { get; set; }
        #endregion

        #region RewardItemList
        /// <summary>
        /// 道具类型的奖励列表
        /// </summary>
        public List<Item> RewardItemList
        {
            get
            {
                // The item list is built fresh from RewardItemRewardList by ItemHelper.ToItemList
                // on every read. Adding to or removing from the returned list does not change
                // RewardItemRewardList, so edits belong on the ItemReward list.
                return ItemHelper.ToItemList(RewardItemRewardList, 1);
            }
            set
            {
            }
        }
        #endregion

        #region ISourceLink 成员

        /// <summary>
        /// SourceID aliases RewardID, so setting it also changes the ID that GetCode embeds, but
        /// only if GetCode has not yet been called.
        /// </summary>
        public int SourceID
        {
            get
            {
                return RewardID;
            }
            set
            {
                RewardID = value;
            }
        }


        /// <summary>
        /// This is a read-only mirror of Name for the ISource side.
        /// </summary>
        public string SourceName
        {
            get { return Name; }
        }

        #endregion

        #region ISource 成员
        public void Initialize() { }
        #endregion

        #region GetCode
        /// <summary>
        /// Cache for GetCode. It is not a ProtoMember, so a deserialized object starts without it
        /// and builds it from the restored fields on first use.
        /// </summary>
        string _code;
        /// <summary>
        /// 获取特征码
        /// </summary>
        /// <returns></returns>
        public string GetCode()
        {
            // The code is built only while the cache is empty, so later changes to RewardID or
            // CompareValue are not reflected. RewardID 12 with CompareValue 3 gives "12:3", and
            // the method keeps returning that even after either value changes.
            if (string.IsNullOrEmpty(_code))
            {
                _code = string.Format("{0}:{1}", RewardID, CompareValue);
            }
            return _code;
        }
        #endregion
    }


    /// <summary>
    /// An item ID with a count, a GameValueType and a group number. It converts to an Item and to
    /// '^' text.
    /// </summary>
    [ProtoContract]
    public class ItemReward : ISourceEntity
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ItemReward() { }

        /// <summary>
        /// Copies only ItemID and Number from the item; ValueType and Group keep their default
        /// values.
        /// </summary>
        public ItemReward(Item item)
        {
            ItemID = item.ItemID;
            Number = item.Number;
        }
        #endregion

        #region [Property]ItemID
        /// <summary>
        /// 物品编号
        /// </summary>
        [ProtoMember(1)]
        public int ItemID { get; set; }
        #endregion

        #region [Property]Number
        /// <summary>
        /// 奖励数量
        /// </summary>
        [ProtoMember(2)]
        public int Number { get; set; }
        #endregion

        #region [Property]ValueType
        /// <summary>
        /// 值类型
        /// </summary>
        [ProtoMember(3)]
        public GameValueType ValueType { get; set; }
        #endregion

        #region [Property]Group
        /// <summary>
        /// 分组
        /// </summary>
        [ProtoMember(4)]
        public int Group { get; set; }
        #endregion

        #region [Property]Name
        /// <summary>
        /// 物品名称
        /// </summary>
        public string Name
        {
            get
            {
                // Returns an empty string instead of null when the item is not in
                // SourceCache<ItemSource>.
                ItemSource itemData = SourceCache<ItemSource>.GetSource(ItemID);
                return itemData == null ? string.Empty : itemData.Name;
            }

        }
        #endregion

        #region ToItem
        /// <summary>
        /// 转换为Item
        /// </summary>
        /// <returns></returns>
        public Item ToItem()
        {
            // Builds an Item through the two-argument constructor for any ItemID, including 0.
            // ItemRewardWithChance.ToItem, by contrast, returns null for 0.
            return new Item(ItemID, Number);
        }
        #endregion

        #region [Property]Rarity
        /// <summary>
        /// 稀有等级
        /// </summary>
        public Rarity Rarity
        {
            get
            {
                // ItemID 0 maps to Rarity.Unknown without touching the cache. Any other ID reads
                // Rarity from the cached ItemSource.
                return ItemID == 0
                    ? Rarity.Unknown
                    : SourceCache<ItemSource>.GetSource(ItemID).Rarity;
            }
        }
        #endregion

        #region Serialize
        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // Writes four '^'-separated slots: ItemID, Number, ValueType as an integer, then
            // Group. ItemID 101, Number 5, ValueType 0 and Group 2 give "101^5^0^2", which
            // ReputationReward then places between its '*' separators.
            StringBuilder sb = new StringBuilder();
            sb.Append(ItemID).Append("^");
            sb.Append(Number).Append("^");
            sb.Append((int)ValueType).Append("^");
            sb.Append(Group);
            return sb.ToString();
        }
        #endregion

        #region Deserialize
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="data"></param>
        public void Deserialize(string data)
        {
            // Restores the four slots by position, in the same order Serialize writes them.
            string[] values = data.SplitTrim("^");
            ItemID = values.GetInt(0, 0);
            Number = values.GetInt(1, 0);
            ValueType = (GameValueType)values.GetInt(2, 0);
            Group = values.GetInt(3, 0);
        }
        #endregion
    }


    /// <summary>
    /// Mirrors ItemReward except that the fourth slot is Chance instead of Group. The two text
    /// forms therefore have the same shape, and "101^5^0^30" parses into either type; only the type
    /// the caller chooses decides what the last number means.
    /// </summary>
    [ProtoContract]
    public class ItemRewardWithChance : ISourceEntity
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ItemRewardWithChance() { }
        #endregion

        #region [Property]ItemID
        /// <summary>
        /// 物品编号
        /// </summary>
        [ProtoMember(1)]
        public int ItemID { get; set; }
        #endregion

        #region [Property]Number
        /// <summary>
        /// 奖励数量
        /// </summary>
        [ProtoMember(2)]
        public int Number { get; set; }
        #endregion

        #region [Property]ValueType
        /// <summary>
        /// 值类型
        /// </summary>
        [ProtoMember(3)]
        public GameValueType ValueType { get; set; }
        #endregion

        #region [Property]Chance
        /// <summary>
        /// 概率
        /// </summary>
        [ProtoMember(4)]
        public int Chance { get; set; }
        #endregion

        #region [Property]Name
        /// <summary>
        /// 物品名称
        /// </summary>
        public string Name
        {
            get
            {
                // Returns an empty string, not null, when ItemID has no cached ItemSource.
                ItemSource itemData = SourceCache<ItemSource>.GetSource(ItemID);
                return itemData == null ? string.Empty : itemData.Name;
            }

        }
        #endregion

        #region Serialize
        /// <summary>
        /// 序列化
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            // Writes ItemID^Number^ValueType^Chance. For example, 101, 5, 0 and 30 give
            // "101^5^0^30".
            StringBuilder sb = new StringBuilder();
            sb.Append(ItemID).Append("^");
            sb.Append(Number).Append("^");
            sb.Append((int)ValueType).Append("^");
            sb.Append(Chance);
            return sb.ToString();
        }
        #endregion

        #region Deserialize
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="data"></param>
        public void Deserialize(string data)
        {
            // Reads the slots back by position in the order Serialize wrote them, so the two
            // methods must change together.
            var values = data.SplitTrim("^");
            ItemID = values.GetInt(0, 0);
            Number = values.GetInt(1, 0);
            ValueType = (GameValueType)values.GetInt(2, 0);
            Chance = values.GetInt(3, 0);
        }
        #endregion

        #region [Property]Data
        /// <summary>
        /// 物品数据
        /// </summary>
        public ItemSource Data
        {
            get
            {
                // Returns the cached ItemSource for ItemID, looked up on each read; it is null
                // when the item is not cached.
                return SourceCache<ItemSource>.GetSource(ItemID);
            }
        }
        #endregion  

        #region ToItem
        /// <summary>
        /// 转换为物品
        /// </summary>
        /// <returns></returns>
        public Item ToItem()
        {
            // ItemID 0 yields null instead of an Item, so callers must check the result. ValueType
            // and Chance are not carried into the Item.
            if (ItemID == 0)
            {
                return null;
            }
            return new Item
            {
                ItemID = ItemID,
                Number = Number,
            };
        }
        #endregion

    }


    /// <summary>
    /// A reward as handed out: its own value and item lists, flags, expiry, title and content text,
    /// and a Guid. RewardID links it back to the configured RewardSource through Data.
    /// </summary>
    [ProtoContract]
    public class Reward : IReward
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Reward()
        {
            // Both lists start empty so a new reward can be filled directly.
            RewardValueList = new List<GameValue>();
            RewardItemList = new List<Item>();
        }
        #endregion

        #region [Property]RewardID
        /// <summary>
        /// 奖励编号
        /// </summary>
        [ProtoMember(1)]
        public int RewardID { get; set; }
        #endregion

        #region [Property]RewardName
        /// <summary>
        /// 奖励名称
        /// </summary>
        [ProtoMember(2)]
        public string RewardName { get; set; }
        #endregion

        #region [Property]DepositType
        /// <summary>
        /// 奖励类型
        /// </summary>
        [ProtoMember(3)]
        public DepositType DepositType { get; set; }
        #endregion

        #region RewardValueList
        /// <summary>
        /// 奖励值列表
        /// </summary>
        [ProtoMember(4)]
        public List<GameValue> RewardValueList { get; set; }
        #endregion

        #region RewardItemList
        /// <summary>
        /// 奖励物品列表
        /// </summary>
        [ProtoMember(5)]
        public List<Item> RewardItemList { get; set; }
        #endregion

        #region [Property]IsDaily
        /// <summary>
        /// 是否为每日奖励
        /// </summary>
        [ProtoMember(6)]
        public bool IsDaily { get; set; }
        #endregion

        #region [Property]IsDirect
        /// <summary>
        /// 是否为直接领取的领取
        /// </summary>
        [ProtoMember(7)]
        public bool IsDirect { get; set; }
        #endregion

        #region [Property]RelatedValue
        /// <summary>
        /// 关联值
        /// </summary>
        [ProtoMember(8)]
        public int RelatedValue { get; set; }
        #endregion

        #region [Property]IsDirect_SpecialActivity
        /// <summary>
        /// 是否为特价活动直接奖励
        /// </summary>
        [ProtoMember(9)]
        public bool IsDirect_SpecialActivity { get; set; }
        #endregion

        #region [Property]ExpiredTime
        /// <summary>
        /// 过期时间
        /// </summary>
        [ProtoMember(10)]
        public DateTime ExpiredTime { get; set; }
        #endregion

        #region [Property]Title
        /// <summary>
        /// 信件标题
        /// </summary>
        [ProtoMember(11)]
        public string Title { get; set; }
        #endregion

        #region [Property]Content
        /// <summary>
        /// 信件内容
        /// </summary>
        [ProtoMember(12)]
        public string Content { get; set; }
        #endregion

        #region [Property]UniqueID
        /// <summary>
        /// 唯一编号
        /// </summary>
        [ProtoMember(13)]
        public Guid UniqueID { get; set; }
        #endregion

        #region [Property]Data
        /// <summary>
        /// 存储的数据
        /// </summary>
        public RewardSource Data
        {
            get
            {
                // The configured source is fetched from SourceCache<RewardSource> on every read,
                // so it is null when RewardID is not cached.
                return SourceCache<RewardSource>.GetSource(RewardID);
            }
        }
        #endregion

        #region [Property]HasExpired
        /// <summary>
        /// 是否过期
        /// </summary>
        public bool HasExpired
        {
            get
            {
                // Compares against server time from TimeHelper rather than the local clock. An
                // ExpiredTime left unset holds the earliest DateTime value, so it reads as
                // expired.
                return ExpiredTime < TimeHelper.GetServerTime();
            }
        }
        #endregion
    }


    /// <summary>
    /// Stores counters per RewardID. Nothing in this class resets DailyNumber or compares either
    /// count with RewardSource's MaxDailyNumber or MaxTotalNumber.
    /// </summary>
    [ProtoContract]
    public class RewardHistory
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public RewardHistory() { }
        #endregion

        #region [Property]RewardID
        /// <summary>
        /// 奖励编号
        /// </summary>
        [ProtoMember(1)]
        public int RewardID { get; set; }
        #endregion

        #region [Property]DailyNumber
        /// <summary>
        /// 每日数量
        /// </summary>
        [ProtoMember(2)]
        public int DailyNumber { get; set; }
        #endregion

        #region [Property]TotalNumber
        /// <summary>
        /// 累计总数
        /// </summary>
        [ProtoMember(3)]
        public int TotalNumber { get; set; }
        #endregion

        #region [Property]Data
        /// <summary>
        /// 存储数据
        /// </summary>
        public RewardSource Data
        {
            get
            {
                // The configured source is looked up by RewardID each time and is null when it is
                // not cached.
                return SourceCache<RewardSource>.GetSource(RewardID);
            }
        }
        #endregion
    }

}
