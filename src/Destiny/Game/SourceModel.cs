/*
 * Defines game configuration records (lottery pools, mail templates, map chests, maps, meal buffs,
 * meals and secret-realm rooms) and small runtime records for a player's meals and buffs.
 * protobuf-net reads and writes the records by their ProtoMember tags, and most configuration
 * properties also carry a SourceField title. Each top-level record exposes SourceID and
 * SourceName; most map them onto their own ID and Name properties. Localized text is reached
 * through TranslateHelper by short string keys, not through stored fields. Nested entries such as
 * DrawConfig, MealBuffConfig and MiJingEventConfig also have a text form, where Serialize joins
 * fields with a separator and Deserialize splits them back by position, so the two methods must
 * stay in step.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// Configuration of one lottery pool: its cost settings, drop lists, big-reward score and
    /// lists, free-draw timing and forced-drop flags.
    /// </summary>
    [ProtoContract]
    public class LotterySource : IJSON , ILanguage , ISource
    {
        /// <summary>
        /// Every list and Cost start as empty instances rather than null, so code using a newly
        /// built record can iterate or read Count without a null check.
        /// </summary>
        public LotterySource()
        {
            Cost = new GameValue();
            CommonDropList = new List<ItemRewardWithChance>();
            RareDropList = new List<ItemRewardWithChance>();
            BigRewardList = new List<MaterialItem>();
            TextList = new List<TagText>();
            DrawConfigList = new List<DrawConfig>();
            BigRewardTimes = new List<int>();
        }

        /// <summary>
        /// ProtoMember numbers are what identify a field in the binary data; renumbering one would
        /// make data already written load into the wrong property.
        /// </summary>
        [ProtoMember(1)]
        [SourceField(Title="版本号")]
        public Int32 SourceVersion { get; set; }

        [ProtoMember(2)]
        [SourceField(Title="抽奖编号")]
        public Int32 LotteryID { get; set; }

        [ProtoMember(3)]
        [SourceField(Title="抽奖名")]
        public String Name { get; set; }

        /// <summary>
        /// Although marked obsolete, this still has a ProtoMember tag, so it is still written and
        /// read; the compiler warns only where it is used.
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title="单抽代金券ID")]
        [Obsolete("150主线版本和120台湾版本整合到了抽奖消耗配置里")]
        public Int32 ItemID { get; set; }

        [ProtoMember(6)]
        [SourceField(Title="货币消耗",SerializeType=SerializeType.ISourceEntity,Type = typeof(GameValue))]
        [Obsolete("150主线版本和120台湾版本整合到了抽奖消耗配置里")]
        public GameValue Cost { get; set; }

        [ProtoMember(7)]
        [SourceField(Title="最小等级")]
        public Int32 MinLevel { get; set; }

        [Obsolete("150主线版本和120台湾版本去掉了")]
        [ProtoMember(8)]
        [SourceField(Title="最高等级")]
        public Int32 MaxLevel { get; set; }

        [ProtoMember(9)]
        [SourceField(Title="奖池类型")]
        public LotteryType Type { get; set; }

        [ProtoMember(10)]
        [SourceField(Title = "固定奖励物品ID")]
        public int FoodItemID { get; set; }
        
        [Obsolete("150主线版本和120台湾版本整合到了抽奖消耗配置里")]
        [ProtoMember(11)]
        [SourceField(Title = "十连抽代金券ID")]
        public Int32 ItemID10 { get; set; }

        [ProtoMember(12)]
        [SourceField(Title="常见奖励",SerializeType=SerializeType.ISourceEntityList,Type = typeof(ItemRewardWithChance))]
        public List<ItemRewardWithChance> CommonDropList { get; set; }

        [ProtoMember(13)]
        [SourceField(Title="稀有奖励",SerializeType=SerializeType.ISourceEntityList,Type = typeof(ItemRewardWithChance))]
        public List<ItemRewardWithChance> RareDropList { get; set; }

        [ProtoMember(14)]
        [SourceField(Title="大奖积分")]
        public Int32 BigRewardScore { get; set; }

        [ProtoMember(15)]
        [SourceField(Title="稀有奖励",SerializeType=SerializeType.ISourceEntityList,Type = typeof(MaterialItem))]
        public List<MaterialItem> BigRewardList { get; set; }

        [ProtoMember(16)]
        [SourceField(Title="文字列表",SerializeType=SerializeType.ISourceEntityList,Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [ProtoMember(17)]
        [SourceField(Title="图片")]
        public String Icon { get; set; }

        /// <summary>
        /// Each DrawConfig holds a draw count with its currency cost, extra cost and item
        /// requirements; see DrawConfig.Serialize for its text form.
        /// </summary>
        [ProtoMember(18)]
        [SourceField(Title = "消耗配置",SerializeType=SerializeType.ISourceEntityList,Type = typeof(DrawConfig))]
        public List<DrawConfig> DrawConfigList { get; set; }

        [ProtoMember(19)]
        [SourceField(Title = "每日免费次数")]
        public Int32 DailyFreeTimes { get; set; }

        /// <summary>
        /// The SourceField note gives this value in minutes.
        /// </summary>
        [ProtoMember(20)]
        [SourceField(Title="免费CD时间",Note = "分")]
        public Int32 FreeCD { get; set; }

        [ProtoMember(21)]
        [SourceField(Title = "是否每日去除免费CD")]
        public Boolean DailyResetFreeCD { get; set; }

        /// <summary>
        /// The SourceField note says this ID is used for a shared score bar across pools.
        /// </summary>
        [ProtoMember(22)]
        [SourceField(Title="奖池根ID", Note = "用于积分条公用")]
        public Int32 RootID { get; set; }

        [ProtoMember(23)]
        [SourceField(Title = "必出英雄整卡")]
        public Boolean MustDropHero { get; set; }

        [SourceField(Title = "必出英雄碎片")]
        [ProtoMember(24)]
        public Boolean MustDropHeroFragment { get; set; }

        [ProtoMember(25)]
        [SourceField(Title = "超级奖励监听次数")]
        public List<Int32> BigRewardTimes { get; set; }

        [ProtoMember(26)]
        [SourceField(Title="必出魔晶")]
        public Boolean MustDropMoJing { get; set; }

        [ProtoMember(27)]
        [SourceField(Title = "限制每日次数")]
        public Int32 LimitDailyTimes { get; set; }

        #region ISource Members

        /// <summary>
        /// An alias with no storage of its own: reading returns LotteryID and writing replaces
        /// LotteryID, so assigning SourceID changes the lottery's own ID.
        /// </summary>
        public Int32 SourceID
        {
            get
            {
                return this.LotteryID;
            }
            set
            {
                this.LotteryID = value;
            }
        }

        /// <summary>
        /// Read-only, unlike SourceID; the name can only be changed through Name.
        /// </summary>
        public String SourceName
        {
            get
            {
                return this.Name;
            }
        }

        /// <summary>
        /// Returns an anonymous object with just LotteryID and Name, so the JSON view of a lottery
        /// carries those two values and nothing else.
        /// </summary>
        public Object ToJSON()
        {
            return new { LotteryID, Name };
        }

        public void Initialize() { }

        #endregion

        /// <summary>
        /// There is no backing field: both accessors hand this object and the key "D" to
        /// TranslateHelper, so getter and setter must keep using the same key.
        /// </summary>
        public String Description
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
        /// Same pattern as Description under the separate key "ST", so the two texts never
        /// overwrite each other.
        /// </summary>
        public String ScoreText
        {
            get
            {
                return TranslateHelper.LoadText(this, "ST");
            }
            set
            {
                TranslateHelper.SaveText(this, "ST", value);
            }
        }
    }

    /// <summary>
    /// One cost option of a lottery, with a text form where fields are separated by '$' and items
    /// by '*'.
    /// </summary>
    [ProtoContract]
    public class DrawConfig : ISourceEntity
    {
        [ProtoMember(1)]
        public Int32 Times;

        [ProtoMember(2)]
        public GameValueType CostType;

        [ProtoMember(3)]
        public Int32 CostValue;

        [ProtoMember(4)]
        public Int32 AddCostValue;

        [ProtoMember(5)]
        public List<MaterialItem> ItemList = new List<MaterialItem>();

        public DrawConfig() { }


        /// <summary>
        /// Writes Times, CostType as its integer value, CostValue and AddCostValue, each followed
        /// by '$', then every item followed by '*', then a closing '$'. Example: Times 10, CostType
        /// 2, CostValue 100, AddCostValue 0 and items serialized as "a" and "b" give
        /// "10$2$100$0$a*b*$".
        /// </summary>
        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Times).Append("$");

            builder.Append((int)CostType).Append("$");
            builder.Append(CostValue).Append("$");
            builder.Append(AddCostValue).Append("$");
            // An item whose own text contained '$' or '*' would shift the split in Deserialize and
            // misplace later values.
            foreach (MaterialItem item in ItemList)
            {
                builder.Append(item.Serialize()).Append("*");
            }
            // With no items this still appends the '$', so the output always has five '$'
            // characters when no item text contains one.
            builder.Append("$");

            return builder.ToString();
        }

        public void Deserialize(string data)
        {
            // Splitting "10$2$100$0$a*b*$" gives "10", "2", "100", "0", "a*b*" and a trailing
            // empty entry that is never read.
            string[] values = data.Split('$');

            Times = values.GetInt(0);

            // CostType is read back from the integer written by Serialize, so the numeric values
            // of GameValueType must not change once data exists.
            CostType = values.GetEnum<GameValueType>(1);
            CostValue = values.GetInt(2);
            AddCostValue = values.GetInt(3);

            // The fifth part is split on '*' and each piece becomes a MaterialItem, which replaces
            // the list built by the field initializer.
            ItemList = SerializationHelper.DeserializeEntityList<MaterialItem>(values.Get(4).SplitTrim("*").ToList());
        }
    }


	/// <summary>
	/// Configuration of a mail template; its title, body and sender text are stored only as
	/// translations.
	/// </summary>
	[ProtoContract]
	public class MailTemplateSource : ILanguage, ISource
	{
		public MailTemplateSource()
		{
			TextList = new List<TagText>();
		}
		#region 实体属性
        [ProtoMember(1)]
		[SourceField(Title="版本号")]
		public Int32 SourceVersion {get;set;}
		
        [SourceField(Title = "效果编号")]
        [ProtoMember(2)]
		public Int32 MailTemplateID {get;set;}
		 
		[ProtoMember(3)]
        [SourceField(Title = "名称")]
		public String Name {get;set;}
		 
		[ProtoMember(4)]
        [SourceField(Title="模板类型")]
		public MailTemplateType Type {get;set;}
		 
        [ProtoMember(5)]
		[SourceField(Title="语言列表", SerializeType = SerializeType.ISourceEntityList, Type=typeof(TagText))]
		public List<TagText> TextList { get; set; }
		#endregion
		
		
		#region 辅助属性
		/// <summary>
		/// Aliases MailTemplateID in both directions, the same way as the other records here.
		/// </summary>
		public Int32 SourceID
		{		 
			get
			{
				return MailTemplateID;
			}
			set
			{
				this.MailTemplateID = value;
			}
		}
		 
		public String SourceName
		{
			get
			{
				return Name;
			}
		}
		#endregion
		
		
		public void Initialize()
		{
		}
		
		
		#region 多语言翻译支持
		 /// <summary>
		 /// Title, Content and From use the distinct keys "T", "C" and "F"; reusing a key would
		 /// make two properties share one text.
		 /// </summary>
		 public String Title
        {
            get
            {
                return TranslateHelper.LoadText(this, "T");
            }
            set
            {
                TranslateHelper.SaveText(this,"T", value);
            }
        }
		 public String Content
        {
            get
            {
                return TranslateHelper.LoadText(this, "C");
            }
            set
            {
                TranslateHelper.SaveText(this,"C", value);
            }
        }
		 public String From
        {
            get
            {
                return TranslateHelper.LoadText(this, "F");
            }
            set
            {
                TranslateHelper.SaveText(this,"F", value);
            }
        }
		#endregion
	}


	/// <summary>
	/// Configuration of a chest placed on a map: where it sits in a zone and in a town, its model,
	/// how it opens, what must be completed first and what it rewards.
	/// </summary>
	[ProtoContract]
	public class MapChestSource : ILanguage, ISource
	{
		public MapChestSource()
		{
			TextList = new List<TagText>();
            RewardValueList = new List<GameValue>();
            RewardItemList = new List<ItemReward>();
		}
		#region 实体属性
        [ProtoMember(1)]
		[SourceField(Title="版本号")]
		public Int32 SourceVersion {get;set;}
		
        [SourceField(Title = "地图宝箱编号")]
        [ProtoMember(2)]
		public Int32 MapChestID {get;set;}
		 
		[SourceField(Title="地图宝箱名称")]
		[ProtoMember(3)]
		public String Name {get;set;}
		 
        [ProtoMember(4)]
		[SourceField(Title="语言列表", SerializeType = SerializeType.ISourceEntityList, Type=typeof(TagText))]
		public List<TagText> TextList { get; set; }
		 
        [ProtoMember(5)]
		[SourceField(Title="所属区域")]
		public Int32 ZoneID {get;set;}
		 
        [ProtoMember(6)]
		[SourceField(Title="区域地图位置")]
		public String ZoneMapPosTag {get;set;}
		 
        [SourceField(Title = "酒馆编号")]
        [ProtoMember(7)]
		public Int32 TownID {get;set;}
		 
        [ProtoMember(8)]
		[SourceField(Title="酒馆中地图位置")]
		public String TownBattlePos {get;set;}
		 
        [SourceField(Title = "宝箱模型路径")]
        [ProtoMember(9)]
		public String ChestPath {get;set;}

        [ProtoMember(10)]
        [SourceField(Title = "宝箱打开方式")]
        public MapChestOpenType OpenType { get; set; }

        [SourceField(Title = "需要完成某个任务")]
        [ProtoMember(11)]
        public Int32 RequireCompleteQuestID { get; set; }

        [SourceField(Title = "需要完成某个战役")]
        [ProtoMember(12)]
        public Int32 RequireCompleteCampaignID{ get; set; }

        [SourceField(Title = "物品掉落组")]
        [ProtoMember(13)]
        public Int32 ItemDropGroupID { get; set; }

        [SourceField(Title = "奖励数值列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(GameValue))]
        [ProtoMember(14)]
        public List<GameValue> RewardValueList { get; set; }

        /// <summary>
        /// The SourceField note marks this list as for display only, separate from RewardValueList
        /// and ItemDropGroupID.
        /// </summary>
        [SourceField(Title = "奖励物品列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(ItemReward), Note = "只用于显示")]
        [ProtoMember(15)]
        public List<ItemReward> RewardItemList { get; set; }
		#endregion
		
		
		#region 辅助属性
		/// <summary>
		/// Aliases MapChestID in both directions.
		/// </summary>
		public Int32 SourceID
		{		 
			get
			{
				return MapChestID;
			}
			set
			{
				this.MapChestID = value;
			}
		}
		 
		public String SourceName
		{
			get
			{
				return Name;
			}
		}
		#endregion
		
		
		public void Initialize()
		{
		}
		
		
		#region 多语言翻译支持
		 /// <summary>
		 /// Stored through TranslateHelper under the key "D", like the other Description properties
		 /// here.
		 /// </summary>
		 public String Description
        {
            get
            {
                return TranslateHelper.LoadText(this, "D");
            }
            set
            {
                TranslateHelper.SaveText(this,"D", value);
            }
        }
		#endregion


    }


    /// <summary>
    /// Minimal map record with only a model path; unlike the other sources it keeps SourceID and
    /// SourceName as stored properties with their own ProtoMember tags, and SourceName is writable.
    /// </summary>
    [ProtoContract]
    public class MapSource : ISource
    {
        public MapSource() { }

        [ProtoMember(1)]
        public int SourceID { get; set; }
        [ProtoMember(2)]
        public string SourceName { get; set; }
        [ProtoMember(3)]
        public int SourceVersion { get; set; }

        public void Initialize()
        {
        }

        [ProtoMember(4)]
        public string ModelPath { get; set; }
    }

    /// <summary>
    /// Configuration of a buff granted by meals: its type, attribute list, two plain integer values
    /// and icon.
    /// </summary>
    [ProtoContract]
    public class MealBuffSource : ILanguage, ISource
    {
        public MealBuffSource()
        {
            AttributeList = new List<AttributeValue>();
            TextList = new List<TagText>();
        }

        #region 实体属性
        [ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public Int32 SourceVersion { get; set; }

        [SourceField(Title = "战斗编号")]
        [ProtoMember(2)]
        public Int32 MealBuffID { get; set; }

        [SourceField(Title = "名称")]
        [ProtoMember(3)]
        public String Name { get; set; }

        [ProtoMember(4)]
        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [SourceField(Title = "名称")]
        [ProtoMember(5)]
        public MealBuffType Type { get; set; }

        [SourceField(Title = "属性列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(AttributeValue))]
        [ProtoMember(6)]
        public List<AttributeValue> AttributeList { get; set; }

        [SourceField(Title = "值1")]
        [ProtoMember(7)]
        public Int32 Value1 { get; set; }

        [SourceField(Title = "值2")]
        [ProtoMember(8)]
        public Int32 Value2 { get; set; }

        [SourceField(Title="图标")]
        [ProtoMember(9)]
        public String Icon { get; set; }
        #endregion


        #region 辅助属性
        /// <summary>
        /// Aliases MealBuffID in both directions.
        /// </summary>
        public Int32 SourceID
        {
            get
            {
                return MealBuffID;
            }
            set
            {
                this.MealBuffID = value;
            }
        }

        public String SourceName
        {
            get
            {
                return Name;
            }
        }
        #endregion


        public void Initialize()
        {
        }


        #region 多语言翻译支持
        public String Description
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
        #endregion
    }


    /// <summary>
    /// A buff as held at runtime: its configuration ID and the time it stops applying.
    /// </summary>
    [ProtoContract]
    public class MealBuff
    {
        public MealBuff() { }

        [ProtoMember(1)]
        public int MealBuffID { get; set; }
        [ProtoMember(2)]
        public DateTime ExpiredTime { get; set; }

        /// <summary>
        /// Looks the configuration up in SourceCache on every access instead of keeping a
        /// reference, so it reflects whatever the cache holds at that moment.
        /// </summary>
        public MealBuffSource Data
        {
            get
            {
                return SourceCache<MealBuffSource>.GetSource(MealBuffID);
            }
        }

        /// <summary>
        /// Strictly later than ExpiredTime counts as expired, so at exactly ExpiredTime the buff is
        /// still active.
        /// </summary>
        public bool HasExpired
        {
            get
            {
                return TimeHelper.GetServerTime() > ExpiredTime;
            }
        }
    }


    /// <summary>
    /// Configuration of a meal: the buffs it grants, fullness value, making time, cost,
    /// requirements and eating cooldown.
    /// </summary>
    [ProtoContract]
    public class MealSource : ILanguage, ISource
    {
        public MealSource()
        {
            TextList = new List<TagText>();
            BuffList = new List<MealBuffConfig>();
            MakeRequireItemList = new List<MaterialItem>();
        }
        #region 实体属性
        [ProtoMember(1)]
        [SourceField(Title = "版本号")]
        public Int32 SourceVersion { get; set; }

        [SourceField(Title = "套餐编号")]
        [ProtoMember(2)]
        public Int32 MealID { get; set; }

        [SourceField(Title = "套餐名称")]
        [ProtoMember(3)]
        public String Name { get; set; }

        [ProtoMember(4)]
        [SourceField(Title = "文字列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        public List<TagText> TextList { get; set; }

        [SourceField(Title = "图标")]
        [ProtoMember(5)]
        public String Icon { get; set; }

        [ProtoMember(6)]
        [SourceField(Title = "食用获得buff", SerializeType = SerializeType.ISourceEntityList, Type = typeof(MealBuffConfig))]
        public List<MealBuffConfig> BuffList { get; set; }

        [SourceField(Title = "饱食度")]
        [ProtoMember(7)]
        public Int32 FullValue { get; set; }

        /// <summary>
        /// The SourceField note gives the making time in minutes; CoolDownTime is in minutes as
        /// well.
        /// </summary>
        [SourceField(Title = "制作时间", Note = "分钟")]
        [ProtoMember(8)]
        public Int32 MakeDurationTime { get; set; }

        [ProtoMember(9)]
        [SourceField(Title = "品质")]
        public Rarity Rarity { get; set; }

        [ProtoMember(10)]
        [SourceField(Title = "制造时需要物品", SerializeType = SerializeType.ISourceEntityList, Type = typeof(MaterialItem))]
        public List<MaterialItem> MakeRequireItemList { get; set; }

        [ProtoMember(11)]
        [SourceField(Title="食用冷却时间", Note = "分钟")]
        public int CoolDownTime { get; set; }

        [SourceField(Title = "消耗金币")]
        [ProtoMember(12)]
        public int MoneyCost { get; set; }

        [ProtoMember(13)]
        [SourceField(Title = "盘子图标")]
        public string Icon1 { get; set; }

        [ProtoMember(14)]
        [SourceField(Title = "不可制作")]
        public bool ForbidMake { get; set; }
        #endregion


        #region 辅助属性
        /// <summary>
        /// Aliases MealID in both directions.
        /// </summary>
        public Int32 SourceID
        {
            get
            {
                return MealID;
            }
            set
            {
                this.MealID = value;
            }
        }

        public String SourceName
        {
            get
            {
                return Name;
            }
        }
        #endregion


        public void Initialize()
        {
        }


        #region 多语言翻译支持
        public String Description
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
        #endregion
    }


    /// <summary>
    /// Links a meal to one buff and a duration, with a '^'-separated text form.
    /// </summary>
    [ProtoContract]
    public class MealBuffConfig : ISourceEntity
    {
        public MealBuffConfig() { }
        [ProtoMember(1)]
        public int MealBuffID { get; set; }
        [ProtoMember(2)]
        public int Duration { get; set; }

        /// <summary>
        /// Resolved through SourceCache on each read; when no buff with that ID is found it returns
        /// an empty string rather than null.
        /// </summary>
        public string BuffName
        {
            get
            {
                var buff = SourceCache<MealBuffSource>.GetSource(MealBuffID);
                return buff != null ? buff.Name : string.Empty;
            }
        }

        #region ISourceEntity


        /// <summary>
        /// Writes each value followed by '^'. Example: MealBuffID 5 and Duration 30 give "5^30^".
        /// </summary>
        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(MealBuffID).Append("^");
            builder.Append(Duration).Append("^");
            return builder.ToString();
        }

        /// <summary>
        /// "5^30^" splits into "5", "30" and a trailing empty entry; only the first two positions
        /// are read.
        /// </summary>
        public void Deserialize(string data)
        {
            string[] values = data.Split('^');

            MealBuffID = values.GetInt(0);
            Duration = values.GetInt(1);
        }
        #endregion
    }



    /// <summary>
    /// A meal a player holds at runtime: its configuration ID, the time it can next be eaten and a
    /// Number value.
    /// </summary>
    [ProtoContract]
    public class Meal
    {
        public Meal() { }

        [ProtoMember(1)]
        public int MealID { get; set; }

        [ProtoMember(2)]
        public DateTime NextReadyTime { get; set; }

        [ProtoMember(3)]
        public int Number { get; set; }

        /// <summary>
        /// Looked up in SourceCache on each access, like MealBuff.Data.
        /// </summary>
        public MealSource Data
        {
            get
            {
                return SourceCache<MealSource>.GetSource(MealID);
            }
        }

        /// <summary>
        /// Compares against TimeHelper.Now, whereas MealBuff.HasExpired uses
        /// TimeHelper.GetServerTime. The comparison is strict, so at exactly NextReadyTime the meal
        /// cannot yet be eaten.
        /// </summary>
        public bool CanEat { get { return NextReadyTime < TimeHelper.Now; } }
    }


    /// <summary>
    /// Configuration of a room in a secret realm: its events, whether it is a safe house, and its
    /// code and map position tags.
    /// </summary>
    [ProtoContract]
    public class MiJingRoomSource : ILanguage, ISource
    {
        public MiJingRoomSource()
        {
            TextList = new List<TagText>();
            EventList = new List<MiJingEventConfig>();
        }
        #region 实体属性
        [SourceField(Title="版本号")]
        [ProtoMember(1)]
        public Int32 SourceVersion { get; set; }

        [ProtoMember(2)]
        [SourceField(Title="秘境房间编号")]
        public Int32 MiJingRoomID { get; set; }

        [SourceField(Title = "秘境房间名")]
        [ProtoMember(3)]
        public String Name { get; set; }

        [SourceField(Title="文字列表", SerializeType = SerializeType.ISourceEntityList, Type=typeof(TagText))]
        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        [SourceField(Title="事件列表",SerializeType = SerializeType.ISourceEntityList, Type = typeof(MiJingEventConfig))]
        public List<MiJingEventConfig> EventList { get; set; }

        [SourceField(Title = "是否为安全屋")]
        [ProtoMember(6)]
        public bool IsSafeHouse { get; set; }

        [ProtoMember(7)]
        [SourceField(Title = "房间代号")]
        public string RoomMark { get; set; }

        [ProtoMember(8)]
        [SourceField(Title = "位置标识")]
        public string RoomMapTag { get; set; }
        #endregion


        #region 辅助属性
        public Int32 SourceID
        {
            get
            {
                return MiJingRoomID;
            }
            set
            {
                this.MiJingRoomID = value;
            }
        }

        public String SourceName
        {
            get
            {
                return Name;
            }
        }
        #endregion


        /// <summary>
        /// Fills each event's Text and Name from translations once the record is set up, because
        /// MiJingEventConfig.Serialize leaves those two fields out.
        /// </summary>
        public void Initialize()
        {
            LoadEventText();
        }


        #region 多语言翻译支持
         public String Description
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
         /// Event text is keyed by the event's index ("E_0", "EN_0" for the first), not by its Tag,
         /// so reordering, inserting or removing events moves texts onto different events unless
         /// SaveEventText runs after the change.
         /// </summary>
         public void LoadEventText()
         {
             for (int i = 0; i < EventList.Count; i++)
             {
                 EventList[i].Text = TranslateHelper.LoadText(this, "E_" + i);
                 EventList[i].Name = TranslateHelper.LoadText(this, "EN_" + i);
             }
         }

         /// <summary>
         /// Mirror of LoadEventText using the same index-based keys; it must run after editing
         /// event text or order so the stored translations match the list.
         /// </summary>
         public void SaveEventText()
         {
             for (int i = 0; i < EventList.Count; i++)
             {
                 TranslateHelper.SaveText(this, "E_" + i, EventList[i].Text);
                 TranslateHelper.SaveText(this, "EN_" + i, EventList[i].Name);
             }
         }
        #endregion



    }



    /// <summary>
    /// One event that can occur in a secret-realm room, with a chance value, its own data list and
    /// a '^'-separated text form.
    /// </summary>
    [ProtoContract]
    public class MiJingEventConfig : IRandom, ISourceEntity
    {
        public MiJingEventConfig()
        {
            ListData = new List<string>();
        }
        [ProtoMember(1)]
        public string Tag { get; set; }
        [ProtoMember(2)]
        public MiJingEventType Type { get; set; }
        [ProtoMember(3)]
        public string Position { get; set; }
        [ProtoMember(4)]
        public int Chance { get; set; }
        [ProtoMember(5)]
        public string Text { get; set; }
        [ProtoMember(6)]
        public bool NotInitial { get; set; }
        [ProtoMember(7)]
        public List<string> ListData { get; set; }
        [ProtoMember(8)]
        public string Name { get; set; }

        #region ISourceEntity


        /// <summary>
        /// Writes Tag, Type as an integer, Position, Chance, NotInitial and ListData joined by '#',
        /// each followed by '^'. Text and Name are not written, and MiJingRoomSource supplies them
        /// through translations.
        /// </summary>
        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Tag).Append("^");
            builder.Append((int)Type).Append("^");
            builder.Append(Position).Append("^");
            builder.Append(Chance).Append("^");
            // A bool is appended as "True" or "False", which GetBool must read back at position 4.
            builder.Append(NotInitial).Append("^");
            // A ListData element containing '#' or '^' would be split apart on reading and shift
            // the values after it.
            builder.Append(string.Join("#", ListData.ToArray())).Append("^");
            return builder.ToString();
        }

        /// <summary>
        /// Positions 0 to 5 must match the order used in Serialize; Text and Name are left as they
        /// were.
        /// </summary>
        public void Deserialize(string data)
        {
            string[] values = data.Split('^');
            Tag = values.GetString(0);
            Type = values.GetEnum<MiJingEventType>(1);
            Position = values.GetString(2);
            Chance = values.GetInt(3);
            NotInitial = values.GetBool(4);
            // Replaces ListData with a new list built from the '#'-separated part.
            ListData = values.GetString(5).Split('#').ToList();
        }

        #endregion
    }

}
