/*
 * Holds the data for one battle and the small records nested in it: spawned monsters, camp
 * relations, maps, teleporters and random balls. Protobuf-net stores every property that carries a
 * ProtoMember tag. Each nested record also turns itself into one '^'-separated text line through
 * Serialize and reads it back through Deserialize, with both methods using the same field
 * positions. BattleSource exposes BattleID as both SourceID and ModifierID, and gives 'B' as its
 * modifier prefix. BattleEffectList is never assigned in this class and is left to
 * BattleEffectUserHelper through Initialize. GetMobSource finds a spawn by its display name, then
 * looks up that spawn's MobID in SourceCache.
 */
using System.Collections.Generic;
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 战斗表
    /// </summary>
    [ProtoContract]
    public class BattleSource : IBattleEffectUser, ILanguage, ISource
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BattleSource()
        {
            // Every list starts empty rather than null, so code such as GetMonsterSpawn can call
            // list methods on a freshly constructed battle. BattleEffectList is not created here
            // and stays null until something assigns it, such as the helper called from
            // Initialize.
            EffectList = new List<BattleEffect>();
            DialogueList = new List<int>();
            MonsterSpawnList = new List<MonsterSpawn>();
            CampRelativeList = new List<CampRelative>();
            BattleMapList = new List<BattleMap>();
            TeleporterList = new List<BattleMapTeleporter>();
            RandomBallList = new List<RandomBall>();
            ChooseDialogueList = new List<int>();
            TextList = new List<TagText>();
            TempStoneList = new List<PetStone>();
            
        }

        /// <summary>
        /// 版本号
        /// </summary>
        [SourceField(Title = "版本号")]
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        /// <summary>
        /// 战斗编号
        /// </summary>
        [ProtoMember(2)]
        [SourceField(Title = "战斗编号")]
        public int BattleID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [SourceField(Title = "名称")]
        [ProtoMember(3)]
        public string Name { get; set; }

        /// <summary>
        /// 推荐战斗力
        /// </summary>
        [ProtoMember(4)]
        [SourceField(Title = "推荐战斗力")]
        public int RecommendFighting { get; set; }

        /// <summary>
        /// 效果列表
        /// </summary>
        [ProtoMember(5)]
        [SourceField(Title = "效果列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(BattleEffect))]
        public List<BattleEffect> EffectList { get; set; }

        /// <summary>
        /// 战斗规则
        /// </summary>
        [ProtoMember(6)]
        [SourceField(Title = "战斗规则")]
        public int BattleRuleID { get; set; }

        /// <summary>
        /// 剧情列表
        /// </summary>
        [SourceField(Title = "剧情列表")]
        [ProtoMember(7)]
        public List<int> DialogueList { get; set; }

        /// <summary>
        /// 战斗地图数据模板类型
        /// </summary>
        [SourceField(Title = "战斗地图数据模板类型")]
        [ProtoMember(8)]
        public MapDataEnum MapDataType { get; set; }

        /// <summary>
        /// 战斗地图名称
        /// </summary>
        [ProtoMember(9)]
        [SourceField(Title = "战斗地图名称")]
        public string MapName { get; set; }

        /// <summary>
        /// 玩家起始点
        /// </summary>
        [SourceField(Title = "玩家起始点")]
        [ProtoMember(10)]
        public string PlayerStart { get; set; }

        /// <summary>
        /// 单位列表
        /// </summary>
        [SourceField(Title = "单位列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(MonsterSpawn))]
        [ProtoMember(11)]
        public List<MonsterSpawn> MonsterSpawnList { get; set; }


        /// <summary>
        /// 敌对关系列表
        /// </summary>
        [SourceField(Title = "敌对关系列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(CampRelative))]
        [ProtoMember(12)]
        public List<CampRelative> CampRelativeList { get; set; }

        /// <summary>
        /// 战斗地图屏数
        /// </summary>
        [ProtoMember(13)]
        [SourceField(Title = "战斗地图屏数")]
        public float MapScreenCount { get; set; }

        /// <summary>
        /// 摄像机视口区域
        /// </summary>
        [SourceField(Title = "摄像机视口区域")]
        [ProtoMember(14)]
        public float FieldOfView { get; set; }

        /// <summary>
        /// 是否是非战斗状态
        /// </summary>
        [ProtoMember(15)]
        [SourceField(Title = "是否是非战斗状态")]
        public bool NoBattle { get; set; }

        /// <summary>
        /// 战斗场景名称
        /// </summary>
        [SourceField(Title = "战斗场景名称")]
        [ProtoMember(16)]
        public string BattleScene { get; set; }

        /// <summary>
        /// 地图起始屏数
        /// </summary>
        [ProtoMember(17)]
        [SourceField(Title = "地图起始屏数")]
        public int MapScreenStart { get; set; }

        /// <summary>
        /// 地图列表
        /// </summary>
        [SourceField(Title = "地图列表", SerializeType = SerializeType.ISourceEntityList, Type = typeof(BattleMap))]
        [ProtoMember(18)]
        public List<BattleMap> BattleMapList { get; set; }

        /// <summary>
        /// 地图传送点
        /// </summary>
        [SourceField(Title = "地图传送点", SerializeType = SerializeType.ISourceEntityList, Type = typeof(BattleMapTeleporter))]
        [ProtoMember(19)]
        public List<BattleMapTeleporter> TeleporterList { get; set; }


        /// <summary>
        /// 天命组编号
        /// </summary>
        [ProtoMember(20)]
        public int StoneGroupID { get; set; }

        /// <summary>
        /// 随机球列表
        /// </summary>
        [SourceField(Title = "地图传送点", SerializeType = SerializeType.ISourceEntityList, Type = typeof(RandomBall))]
        [ProtoMember(21)]
        public List<RandomBall> RandomBallList { get; set; }

        /// <summary>
        /// 选择对话列表
        /// </summary>
        [ProtoMember(22)]
        [SourceField(Title = "选择对话列表")]
        public List<int> ChooseDialogueList { get; set; }

        /// <summary>
        /// 战斗时间，为0表示正常时间（s单位）>1 正时计时单位s  <-1 倒计时单位s  -1负时间正时计时
        /// </summary>
        [ProtoMember(23)]
        [SourceField(Title = "战斗时间")]
        public float BattleTime { get; set; }

        /// <summary>
        /// 战斗开始时触发的技能编号
        /// </summary>
        [SourceField(Title = "战斗开始触发的技能")]
        [ProtoMember(24)]
        public int BattleAbilityID { get; set; }

        /// <summary>
        /// 拼接的剧情顺序，剧情ID以‘,’分隔。
        /// </summary>
        [ProtoMember(25)]
        [SourceField(Title = "拼接的剧情顺序‘,’分隔")]
        public string StoryCombineOrder { get; set; }

        /// <summary>
        /// 战斗模式
        /// </summary>
        [ProtoMember(26)]
        [SourceField(Title = "战斗模式")]
        public BattleMode BattleMode { get; set; }

        /// <summary>
        /// 战斗提示
        /// </summary>
        [SourceField(Title = "战斗提示", SerializeType = SerializeType.ISourceEntityList, Type = typeof(TagText))]
        [ProtoMember(27)]
        public List<TagText> TextList { get; set; }
        /// <summary>
        /// Boss战斗
        /// </summary>
        [SourceField(Title = "是否区域boss战斗")]
        [ProtoMember(28)]
        public bool IsBossBattle { get; set; }

        /// <summary>
        /// 临时天命
        /// </summary>
        [SourceField(Title = "临时天命", SerializeType = SerializeType.ISourceEntityList, Type = typeof(PetStone))]
        [ProtoMember(29)]
        public List<PetStone> TempStoneList { get; set; }

        /// <summary>
        /// 是否关闭倒计时提示
        /// </summary>
        [ProtoMember(30)]
        [SourceField(Title = "是否关闭倒计时提醒")]
        public bool CloseTimeAlert { get; set; }




        /// <summary>
        /// 战斗附加属性列表
        /// </summary>
        public Dictionary<BattleTriggerType, BattleEffect> BattleEffectList { get; set; }

        /// <summary>
        /// 修改符前缀
        /// </summary>
        public char ModifierPrefix
        {
            // The pair ('B', BattleID) identifies this battle to modifier code. BattleStatusSource
            // uses 'S', so a battle and a status with the same number still give different pairs.
            get { return 'B'; }
        }

        /// <summary>
        /// 修改符编号
        /// </summary>
        public int ModifierID
        {
            // For a battle the modifier number is simply its battle number.
            get { return BattleID; }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public int SourceID
        {
            get
            {
                // SourceID has no storage of its own and reads BattleID, the value stored under
                // tag 2.
                return BattleID;
            }
            set
            {
                // Writing SourceID overwrites BattleID, and through it ModifierID, because all
                // three share one value.
                BattleID = value;
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string SourceName
        {
            get
            {
                // SourceName is read-only and returns Name as it is, including null.
                return Name;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // BattleEffectList is not assigned anywhere in this class, so it is left to the helper
            // called here. Code that reads BattleEffectList needs Initialize to have run first.
            BattleEffectUserHelper.InitializeBattleEffectList(this);
        }


        /// <summary>
        /// 获取怪物出生数据
        /// </summary>
        /// <param name="displayName">出现时显示的名称</param>
        public MonsterSpawn GetMonsterSpawn(string displayName)
        {
            // List.Find compares names with ordinary case-sensitive string equality. When several
            // spawns share a display name, the first one in list order is returned. When none
            // match, it returns null.
            return MonsterSpawnList.Find(a => a.DisplayName == displayName);
        }

        /// <summary>
        /// 获取怪物模板
        /// </summary>
        /// <param name="displayName">出现时显示的名称</param>
        public MobSource GetMobSource(string displayName)
        {
            // No null check is made. If no spawn has this display name, GetMonsterSpawn returns
            // null and reading MobID throws NullReferenceException, so pass only names present in
            // MonsterSpawnList.
            return SourceCache<MobSource>.GetSource(GetMonsterSpawn(displayName).MobID);
        }

        /// <summary>
        /// 战斗备注
        /// </summary>
        public string BattleNote
        {
            get
            {
                // BattleNote has no backing property. Its text is loaded through TranslateHelper,
                // keyed by this object and the tag "BN", so it is not part of the protobuf data.
                return TranslateHelper.LoadText(this, "BN");
            }
            set
            {
                // Saving uses the same "BN" tag as the getter. If either tag changes on its own,
                // notes that were saved would no longer load.
                TranslateHelper.SaveText(this, "BN", value);
            }
        }

    }

    /// <summary>
    /// 怪物生成数据
    /// </summary>
    [ProtoContract]
    public class MonsterSpawn : ISourceEntity
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MonsterSpawn()
        { 
        }

        /// <summary>
        /// 怪物模板编号
        /// </summary>
        [ProtoMember(1)]
        public int MobID { get; set; }

        /// <summary>
        /// 等级
        /// </summary>
        [ProtoMember(2)]
        public int Level { get; set; }

        /// <summary>
        /// 血量系数
        /// </summary>
        [ProtoMember(3)]
        public double HPFactor { get; set; }

        /// <summary>
        /// 攻击系数
        /// </summary>
        [ProtoMember(4)]
        public double APFactor { get; set; }

        /// <summary>
        /// 防御系数
        /// </summary>
        [ProtoMember(5)]
        public double DPFactor { get; set; }

        /// <summary>
        /// 级别
        /// </summary>
        [ProtoMember(6)]
        public int Rank { get; set; }

        /// <summary>
        /// 阵容类型
        /// </summary>
        [ProtoMember(7)]
        public FacadeCategoryEnum Camp { get; set; }

        /// <summary>
        /// 显示的怪物名称
        /// </summary>
        [ProtoMember(8)]
        public string DisplayName { get; set; }

        /// <summary>
        /// 技能等级
        /// </summary>
        [ProtoMember(9)]
        public int AbilityLevel { get; set; }

        /// <summary>
        /// 是否最后一只怪
        /// </summary>
        [ProtoMember(10)]
        public bool isLast { get; set; }

        /// <summary>
        /// 怪物类型
        /// </summary>
        [ProtoMember(11)]
        public EliteType EliteType { get; set; }

        /// <summary>
        /// 怪物属性目标类型
        /// </summary>
        [ProtoMember(12)]
        public MobAttributeTargetType TargetType { get; set; }

        /// <summary>
        /// 怪物属性类型
        /// </summary>
        [ProtoMember(13)]
        public MobAttributeType MobAttributeType { get; set; }

        /// <summary>
        /// 怪物属性ID
        /// </summary>
        [ProtoMember(14)]
        public int MobAttributeID { get; set; }


        /// <summary>
        /// 怪物波数
        /// </summary>
        [ProtoMember(15)]
        public int Wave { get; set; }

        /// <summary>
        /// 怪物数量
        /// </summary>
        [ProtoMember(16)]
        public int Amount { get; set; }

        /// <summary>
        /// boss血量数量
        /// </summary>
        [ProtoMember(17)]
        public int BossHPAmount { get; set; }

        /// <summary>
        /// 怪物缩放比例
        /// </summary>
        [ProtoMember(18)]
        public float Scale { get; set; }


        /// <summary>
        /// 序列化
        /// </summary>
        public string Serialize()
        {
            // Writes the 18 tagged properties in tag order, joined by '^' with no separator after
            // the last one. For example, MobID 1001, Level 5 and HPFactor 2 begin "1001^5^2^".
            // Enums are written as their integer values, so the text stays valid only while those
            // enum numbers are unchanged.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(MobID).Append("^");
            sb.Append(Level).Append("^");
            sb.Append(HPFactor).Append("^");
            sb.Append(APFactor).Append("^");
            sb.Append(DPFactor).Append("^");
            sb.Append(Rank).Append("^");
            // Camp goes out as its integer value, and Deserialize casts that integer back to
            // FacadeCategoryEnum.
            sb.Append(((int)Camp)).Append("^");
            // DisplayName is appended unescaped. A '^' inside the name would split it into two
            // fields, so every later field would be read one position off.
            sb.Append(DisplayName).Append("^");
            sb.Append(AbilityLevel).Append("^");
            // StringBuilder.Append(bool) writes "True" or "False". This is the text GetBool
            // receives at index 9.
            sb.Append(isLast).Append("^");
            sb.Append(((int)EliteType)).Append("^");
            sb.Append(((int)TargetType)).Append("^");
            sb.Append(((int)MobAttributeType)).Append("^");
            sb.Append(MobAttributeID).Append("^");
            sb.Append(Wave).Append("^");
            sb.Append(Amount).Append("^");
            sb.Append(BossHPAmount).Append("^");
            // Scale is the only field without a trailing '^', so a complete line has exactly 18
            // pieces, at indexes 0 to 17.
            sb.Append(Scale);
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public void Deserialize(string data)
        {
            // Each index read below must match the position Serialize wrote that field at. Add a
            // new field at the end of both methods so that existing indexes keep their meaning.
            var arr = data.SplitTrim("^");
            MobID = arr.GetInt(0);
            Level = arr.GetInt(1);
            HPFactor = arr.GetDouble(2);
            APFactor = arr.GetDouble(3);
            DPFactor = arr.GetDouble(4);
            Rank = arr.GetInt(5);
            // Camp comes back through an integer cast. A number with no matching
            // FacadeCategoryEnum member is still stored as it is.
            Camp = (FacadeCategoryEnum)arr.GetInt(6);
            DisplayName = arr.GetString(7);
            // AbilityLevel is the only read in this method that passes a second argument, 1.
            AbilityLevel = arr.GetInt(8, 1);
            isLast = arr.GetBool(9);
            EliteType = (EliteType)arr.GetInt(10);
            TargetType = (MobAttributeTargetType)arr.GetInt(11);
            MobAttributeType = (MobAttributeType)arr.GetInt(12);
            MobAttributeID = arr.GetInt(13);
            Wave = arr.GetInt(14);
            Amount = arr.GetInt(15);
            BossHPAmount = arr.GetInt(16);
            // Index 17 is the last piece, because Serialize ends the line with Scale and no
            // trailing separator.
            Scale = arr.GetFloat(17);
        }

    }

    /// <summary>
    /// 敌对关系
    /// </summary>
    [ProtoContract]
    public class CampRelative : ISourceEntity
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public CampRelative()
        { }

        /// <summary>
        /// 阵容类型
        /// </summary>
        [ProtoMember(1)]
        public FacadeCategoryEnum Category { get; set; }
        /// <summary>
        /// 目标阵容类型
        /// </summary>
        [ProtoMember(2)]
        public FacadeCategoryEnum TargetCategory { get; set; }

        /// <summary>
        /// 序列化
        /// </summary>
        public string Serialize()
        {
            // Writes the two camps as integers, each followed by '^'. For example, Category 1 and
            // TargetCategory 2 give "1^2^".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append((int)Category).Append("^");
            sb.Append((int)TargetCategory).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public void Deserialize(string data)
        {
            // Only indexes 0 and 1 are read, so the empty piece after the trailing '^' from
            // Serialize is never used.
            var arr = data.SplitTrim("^");
            Category = (FacadeCategoryEnum)arr.GetInt(0);
            TargetCategory = (FacadeCategoryEnum)arr.GetInt(1);
        }
    }

    /// <summary>
    /// 战斗地图
    /// </summary>
    [ProtoContract]
    public class BattleMap : ISourceEntity
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BattleMap() { }

        /// <summary>
        /// 地图路径
        /// </summary>
        [ProtoMember(1)]
        public string MapPath { get; set; }

        /// <summary>
        /// 地图名称
        /// </summary>
        [ProtoMember(2)]
        public string MapName { get; set; }

        /// <summary>
        /// 地图起始屏数
        /// </summary>
        [ProtoMember(3)]
        public float ScreenStart { get; set; }

        /// <summary>
        /// 地图屏数
        /// </summary>
        [ProtoMember(4)]
        public float MapScreenCount { get; set; }

        /// <summary>
        /// 无退出-弱引导战斗地图用
        /// </summary>
        [ProtoMember(5)]
        public bool NoExit { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [ProtoMember(6)]
        public string Description { get; set; }

        /// <summary>
        /// 战斗背景音乐
        /// </summary>
        [ProtoMember(7)]
        public string SoundID { get; set; }

        /// <summary>
        /// 序列化
        /// </summary>
        public string Serialize()
        {
            // Writes seven fields in tag order with no separator after SoundID. A null string
            // appends nothing, so that field is written as an empty piece.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(MapPath).Append("^");
            sb.Append(MapName).Append("^");
            sb.Append(ScreenStart).Append("^");
            sb.Append(MapScreenCount).Append("^");
            // NoExit is written as "True" or "False", the text GetBool reads at index 4.
            sb.Append(NoExit).Append("^");
            // Description is appended unescaped. A '^' in it would push SoundID to a later piece,
            // where index 6 no longer finds it.
            sb.Append(Description).Append("^");
            sb.Append(SoundID);
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public void Deserialize(string data)
        {
            // This reader uses plain string.Split('^') rather than SplitTrim, unlike the other
            // records in this file. Spaces around a piece are therefore kept as part of the value.
            var arr = data.Split('^');
            MapPath = arr.GetString(0);
            MapName = arr.GetString(1);
            ScreenStart = arr.GetFloat(2);
            MapScreenCount = arr.GetFloat(3);
            NoExit = arr.GetBool(4);
            Description = arr.GetString(5);
            SoundID = arr.GetString(6);
        }
        /// <summary>
        /// 取得地图音乐
        /// </summary>
        public int GetSoundID()
        {
            // With no sound configured, the method returns 0 without splitting or picking at
            // random.
            if (string.IsNullOrEmpty(SoundID))
            {
                return 0;
            }
            // SoundID may hold several comma-separated numbers. For example, "101,102,103" splits
            // into three candidates.
            string[] array = SoundID.Split(new char[]
			{
				','
			});
            // One candidate is chosen at random, with 0 and the last index passed as the bounds. A
            // value with no commas always gives index 0.
            int random = MathHelper.GetRandom(0, array.Length - 1);
            // int.Parse accepts surrounding spaces but throws FormatException on an empty or
            // non-numeric piece. For example, the middle entry of "101,,103" is empty and throws
            // if it is chosen.
            return int.Parse(array[random]);
        }
    }

    /// <summary>
    /// 战斗地图传送点
    /// </summary>
    [ProtoContract]
    public class BattleMapTeleporter : ISourceEntity
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public BattleMapTeleporter()
        { }

        /// <summary>
        /// 地图1
        /// </summary>
        [ProtoMember(1)]
        public string Map1 { get; set; }

        /// <summary>
        /// 地图2
        /// </summary>
        [ProtoMember(2)]
        public string Map2 { get; set; }
        /// <summary>
        /// 坐标1
        /// </summary>
        [ProtoMember(3)]
        public string Pos1 { get; set; }

        /// <summary>
        /// 坐标2
        /// </summary>
        [ProtoMember(4)]
        public string Pos2 { get; set; }

        /// <summary>
        /// Path is stored under tag 5 and is also the fifth field of the '^' text line.
        /// </summary>
        [ProtoMember(5)]
        public string Path { get; set; }

        /// <summary>
        /// 序列化
        /// </summary>
        public string Serialize()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Writes five fields in tag order, each followed by '^'. Deserialize never reads the
            // empty piece that the final separator leaves.
            sb.Append(Map1).Append("^");
            sb.Append(Map2).Append("^");
            sb.Append(Pos1).Append("^");
            sb.Append(Pos2).Append("^");
            sb.Append(Path).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public void Deserialize(string data)
        {
            // Pieces 0 to 4 are read in the order Serialize wrote them.
            var arr = data.SplitTrim("^");
            Map1 = arr.GetString(0);
            Map2 = arr.GetString(1);
            Pos1 = arr.GetString(2);
            Pos2 = arr.GetString(3);
            Path = arr.GetString(4);
        }
    }

    /// <summary>
    /// A random ball record with an identifier, a type, a number range and two values, stored both
    /// by protobuf tags and as a six-field '^' text line.
    /// </summary>
    [ProtoContract]
    public class RandomBall:ISourceEntity
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public RandomBall()
        { }

        /// <summary>
        /// ID
        /// </summary>
        [ProtoMember(1)]
        public int ID { get; set; }

        /// <summary>
        /// 类型
        /// </summary>
        [ProtoMember(2)]
        public RandomBallType Type { get; set; }

        /// <summary>
        /// 最少数字
        /// </summary>
        [ProtoMember(3)]
        public int MinNum { get; set; }

        /// <summary>
        /// 最大数字
        /// </summary>
        [ProtoMember(4)]
        public int MaxNum { get; set; }

        /// <summary>
        /// 值1
        /// </summary>
        [ProtoMember(5)]
        public int Value1 { get; set; }

        /// <summary>
        /// 值2
        /// </summary>
        [ProtoMember(6)]
        public int Value2 { get; set; }

        /// <summary>
        /// 序列化
        /// </summary>
        public string Serialize()
        {
            // Writes six fields, each followed by '^'. For example, ID 7, Type 2, MinNum 1, MaxNum
            // 3, Value1 0 and Value2 0 give "7^2^1^3^0^0^".
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(ID).Append("^");
            // The type is written as its integer value, so GetEnum at index 1 receives numeric
            // text.
            sb.Append((int)Type).Append("^");
            sb.Append(MinNum).Append("^");
            sb.Append(MaxNum).Append("^");
            sb.Append(Value1).Append("^");
            sb.Append(Value2).Append("^");
            return sb.ToString();
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public void Deserialize(string data)
        {
            // Positions 0 to 5 follow the order Serialize wrote them in. The empty piece after the
            // trailing '^' is not read.
            var arr = data.SplitTrim("^");
            ID = arr.GetInt(0);
            // The type is read through GetEnum<RandomBallType>, while the other records in this
            // file cast the result of GetInt.
            Type = arr.GetEnum<RandomBallType>(1);
            MinNum = arr.GetInt(2);
            MaxNum = arr.GetInt(3);
            Value1 = arr.GetInt(4);
            Value2 = arr.GetInt(5);
        }

    }

}
