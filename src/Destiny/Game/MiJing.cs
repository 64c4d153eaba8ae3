/*
 * Defines the saved state of a MiJing run and the small records it holds. A MiJing owns its
 * gamers, rooms, pass variables, boss damage entries and invites. Each MiJingGamer carries hero
 * HP, rewards, scores and position, and each MiJingRoom groups the event objects placed in it.
 * Everything marked ProtoContract is written by protobuf-net under fixed tags, while the Data
 * properties look up configuration rows in SourceCache by the stored ID on every read. Several
 * reward and requirement types implement ISourceEntity as text joined with '$' between fields and
 * '*' between list items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Destiny;
using Destiny.Framework;
using Destiny.Game;
using ProtoBuf;
using UnityEngine;

namespace Destiny.Game
{
    /// <summary>
    /// 秘境
    /// </summary>
    [ProtoContract]
    public class MiJing
    {
        /// <summary>
        /// 秘境对应Source源表ID
        /// </summary>
        [ProtoMember(1)]
        public int MiJingID;

        /// <summary>
        /// 唯一ID
        /// </summary>
        [ProtoMember(2)]
        public Guid UniqueID;

        /// <summary>
        /// 玩家状态列表
        /// </summary>
        [ProtoMember(3)]
        public List<MiJingGamer> GamerList = new List<MiJingGamer>();

        /// <summary>
        /// 房间列表
        /// </summary>
        [ProtoMember(4)]
        public List<MiJingRoom> RoomList = new List<MiJingRoom>();

        /// <summary>
        /// 开始时间
        /// </summary>
        [ProtoMember(6)]
        public DateTime StartDate;

        /// <summary>
        /// 过关变量
        /// </summary>
        [ProtoMember(7)]
        public List<MiJingVar> VarTable = new List<MiJingVar>();

        /// <summary>
        /// 难度等级
        /// </summary>
        [ProtoMember(8)]
        public int Difficulty;

        /// <summary>
        /// 结束时间
        /// </summary>
        [ProtoMember(22)]
        public DateTime EndDate;

        #region 是否通过秘境钥匙参与
        /// <summary>
        /// Set when participation came through a MiJing key. Tag 11 identifies this field on the
        /// wire, as every ProtoMember number here does. Tags may appear out of declaration order,
        /// but one must never be renumbered or reused once data has been stored with it.
        /// </summary>
        [ProtoMember(11)]
        public bool IsFromKey;
        #endregion

        //尝试次数
        [ProtoMember(12)]
        public int TryTimes;

        /// <summary>
        /// 动态等级
        /// </summary>
        [ProtoMember(13)]
        public int DynamicLevel;

        /// <summary>
        /// 得分比例
        /// </summary>
        [ProtoMember(14)]
        public double ScoreRatio;

        /// <summary>
        /// 消耗精力
        /// </summary>
        [ProtoMember(15)]
        public int EnergyCost;

        /// <summary>
        /// 死亡复活时间
        /// </summary>
        [ProtoMember(17)]
        public int DeadTime;

        /// <summary>
        /// 最大尝试次数
        /// </summary>
        [ProtoMember(18)]
        public int MaxTryTimes;

        /// <summary>
        /// 秘境模式
        /// </summary>
        [ProtoMember(19)]
        public MiJingMode Mode;

        /// <summary>
        /// 公会ID
        /// </summary>
        [ProtoMember(20)]
        public Guid GuildID;

        /// <summary>
        /// 世界Boss伤害排行榜
        /// </summary>
        [ProtoMember(21)]
        public List<BossDamageTable> DamageTable = new List<BossDamageTable>();
        
        /// <summary>
        /// Boss是否已被击败
        /// </summary>
        [ProtoMember(24)]
        public bool IsBossDown;
        
        /// <summary>
        /// 组队邀请列表
        /// </summary>
        [ProtoMember(23)]
        public List<MiJingInvite> InviteList = new List<MiJingInvite>();

        /// <summary>
        /// Has no ProtoMember, so it is not serialized. An instance read back through protobuf-net
        /// gets the initializer value false.
        /// </summary>
        public bool MonsterAllDownPlay = false;

        /// <summary>
        /// 源表
        /// </summary>
        public MiJingSource Data
        {
            // Resolved from SourceCache by MiJingID on each read instead of being stored. It
            // always reflects the current configuration and takes no part in serialization.
            get { return SourceCache<MiJingSource>.GetSource(MiJingID); }
        }
    }

    /// <summary>
    /// 秘境玩家状态
    /// </summary>
    [ProtoContract]
    public class MiJingGamer
    {
        /// <summary>
        /// 玩家ID
        /// </summary>
        [ProtoMember(1)]
        public Guid GamerID;

        /// <summary>
        /// 玩家英雄ID列表
        /// </summary>
        [ProtoMember(5)]
        public List<HPHero> HeroList = new List<HPHero>();

        /// <summary>
        /// 奖励物品列表
        /// </summary>
        [ProtoMember(6)]
        public List<Item> RewardItemList = new List<Item>();

        /// <summary>
        /// 奖励数值列表
        /// </summary>
        [ProtoMember(7)]
        public List<GameValue> RewardValueList = new List<GameValue>();

        /// <summary>
        /// 玩家属性展示，也是秘境过程中英雄的属性值
        /// </summary>
        [ProtoMember(8)]
        public List<HeroDisplay> HeroDisplayList = new List<HeroDisplay>();

        /// <summary>
        /// 事件记录
        /// </summary>
        [ProtoMember(9)]
        public List<string> EventHistoryList = new List<string>();

        /// <summary>
        /// 当前房间
        /// </summary>
        [ProtoMember(2)]
        public int RoomID;

        /// <summary>
        /// X坐标
        /// </summary>
        [ProtoMember(3)]
        public double X;

        /// <summary>
        /// Y坐标
        /// </summary>
        [ProtoMember(4)]
        public double Y;

        /// <summary>
        /// 当前挑战的事件
        /// </summary>
        [ProtoMember(10)]
        public string CurrentChallengeTag;

        /// <summary>
        /// 携带的宠物ID
        /// </summary>
        [ProtoMember(11)]
        public int PetID;

        /// <summary>
        /// 中途退出
        /// </summary>
        [ProtoMember(12)]
        public bool HasLeft;

        // 临时数据

        /// <summary>
        /// 名称
        /// </summary>
        [ProtoMember(13)]
        public string Name;

        /// <summary>
        /// 形象
        /// </summary>
        [ProtoMember(14)]
        public int Avatar;

        /// <summary>
        /// 总战斗力
        /// </summary>
        [ProtoMember(39)]
        public int Fighting;

        /// <summary>
        /// 头像光环
        /// </summary>
        [ProtoMember(15)]
        public int AvatarAura;

        /// <summary>
        /// VIP等级
        /// </summary>
        [ProtoMember(16)]
        public int VIPLevel;

        /// <summary>
        /// 等级
        /// </summary>
        [ProtoMember(17)]
        public int Level;

        /// <summary>
        /// 战力
        /// </summary>
        [ProtoMember(18)]
        public int Score;

        #region 旧数据

        /// <summary>
        /// 任务列表
        /// </summary>
        [ProtoMember(19)]
        public List<MiJingQuest> QuestList = new List<MiJingQuest>();

        /// <summary>
        /// 已获得积分
        /// </summary>
        [ProtoMember(21)]
        public int UseScore;

        /// <summary>
        /// 卡牌列表
        /// </summary>
        [ProtoMember(22)]
        public List<MiJingCard> CardList = new List<MiJingCard>();

        #endregion

        /// <summary>
        /// 已取得最终奖励
        /// </summary>
        [ProtoMember(23)]
        public bool HasCalculated;

        /// <summary>
        /// 最终积分
        /// </summary>
        [ProtoMember(24)]
        public int FinalScore;

        /// <summary>
        /// 有无免费选择卡牌
        /// </summary>
        [ProtoMember(25)]
        public bool HasPickedCard;

        /// <summary>
        /// 助战列表
        /// </summary>
        [ProtoMember(26)]
        public List<ShadowHireType> ShadowList = new List<ShadowHireType>();

        /// <summary>
        /// 有无换牌
        /// </summary>
        [ProtoMember(27)]
        public bool HasChangedCard;

        /// <summary>
        /// 有无付费选牌
        /// </summary>
        [ProtoMember(28)]
        public bool HasPickedRMBCard;

        /// <summary>
        /// 历史最高积分
        /// </summary>
        [ProtoMember(29)]
        public int HistoryHighScore;

        /// <summary>
        /// 历史最高难度
        /// </summary>
        [ProtoMember(30)]
        public int HistoryHighDifficulty;

        /// <summary>
        /// Bling卡牌事件用
        /// </summary>
        [ProtoMember(32)]
        public int BlingExtraChance;

        /// <summary>
        /// 玩家积分记录
        /// </summary>
        [ProtoMember(33)]
        public List<MiJingMemberScoreRecord> ScoreRecordList = new List<MiJingMemberScoreRecord>();

        /// <summary>
        /// 是否破了记录
        /// </summary>
        [ProtoMember(34)]
        public bool NewRecord;

        /// <summary>
        /// 斩杀血量
        /// </summary>
        [ProtoMember(35)]
        public long KillHP;

        /// <summary>
        /// 累计时间
        /// </summary>
        [ProtoMember(36)]
        public int TotalTime;

        /// <summary>
        /// 最长的时间
        /// </summary>
        [ProtoMember(37)]
        public int MaxTime;

        /// <summary>
        /// 挑战次数
        /// </summary>
        [ProtoMember(38)]
        public int ChallengeTimes;
        /// <summary>
        /// Tag 40. Tags in this class do not follow declaration order (Fighting above uses 39), so
        /// a new field needs a tag above the highest in use, 43.
        /// </summary>
        [ProtoMember(40)]
        public string GuildName;

        /// <summary>
        /// 多次挑战下当次秘境胜利的次数
        /// </summary>
        [ProtoMember(41)]
        public int MultipleFinishTimes;

        /// <summary>
        /// 多次挑战下累计的秘境胜利的次数
        /// </summary>
        [ProtoMember(42)]
        public int MultipleTotalFinishTimes;

        /// <summary>
        /// 玩家重选卡牌次数
        /// </summary>
        [ProtoMember(43)]
        public int RedropCardTimes;

        /// <summary>
        /// 战场初始化生成的ID
        /// </summary>
        public int Index;

        /// <summary>
        /// 在秘境中得到的英雄显示
        /// </summary>
        public List<int> FeatureList
        {
            // Builds the gamer's feature IDs lazily. Each HeroDisplay's hero source gives a
            // LifeChartID, and the matching LifeChartSource adds its InitFeatureIDList.
            get
            {
                // Once built, the same list instance is returned on every later read. Changes to
                // HeroDisplayList made afterwards do not show up, and a caller that edits the
                // returned list edits the cache.
                if (_featureList != null)
                {
                    return _featureList;
                }
                _featureList = new List<int>();
                for (int i = 0, size = HeroDisplayList.Count; i < size; i++)
                {
                    HeroDisplay hero = HeroDisplayList[i];
                    // hero.Data is dereferenced without a check, so each HeroDisplay must resolve
                    // to a hero source. Only a missing life chart row is tolerated.
                    LifeChartSource source = SourceCache<LifeChartSource>.GetSource(hero.Data.LifeChartID);
                    // A hero whose chart ID has no LifeChartSource contributes nothing, and the
                    // loop moves on.
                    if (source == null)
                    {
                        continue;
                    }
                    _featureList.AddRange(source.InitFeatureIDList);
                }
                // Removes duplicates that come from different heroes. Charts giving [1, 2] and [2,
                // 3] leave the three IDs 1, 2 and 3.
                _featureList = _featureList.Distinct().ToList();
                return _featureList;
            }
        }

        /// <summary>
        /// Cache for FeatureList. It has no ProtoMember, so every deserialized gamer starts with it
        /// null and rebuilds it on first read.
        /// </summary>
        private List<int> _featureList;

        /// <summary>
        /// Holds one BasicRoleID per HeroDisplay in list order, with duplicates kept: two heroes
        /// sharing a basic role add that ID twice. It is built once and cached like FeatureList.
        /// </summary>
        public List<int> RoleList
        {
            get
            {
                if (_roleList != null)
                {
                    return _roleList;
                }
                _roleList = new List<int>();
                foreach (HeroDisplay item in HeroDisplayList)
                {
                    _roleList.Add(item.Data.BasicRoleID);
                }
                _roleList = _roleList.ToList();
                return _roleList;
            }
        }

        /// <summary>
        /// Cache for RoleList; null until the first read and never serialized.
        /// </summary>
        private List<int> _roleList;

        /// <summary>
        /// True when no hero in HeroList has an HPRatio above zero. A hero at exactly 0 does not
        /// keep the gamer alive because the test is strictly greater than zero.
        /// </summary>
        public bool IsDead
        {
            get { return !HeroList.Has(h => h.HPRatio > 0); }
        }
    }

    /// <summary>
    /// 带HP%的英雄
    /// </summary>
    [ProtoContract]
    public class HPHero
    {
        /// <summary>
        /// 英雄ID
        /// </summary>
        [ProtoMember(1)]
        public int HeroID;

        /// <summary>
        /// HP比率（0~1, 1为满值）
        /// </summary>
        [ProtoMember(2)]
        public double HPRatio;

        /// <summary>
        /// 怒气比率
        /// </summary>
        [ProtoMember(3)]
        public double RageRatio;

        /// <summary>
        /// Looks up HeroID in SourceCache on each access. Nothing is cached in the object, and
        /// nothing from the lookup is serialized.
        /// </summary>
        public HeroSource Data
        {
            get { return SourceCache<HeroSource>.GetSource(HeroID); }
        }
    }

    /// <summary>
    /// 秘境房间状态
    /// </summary>
    [ProtoContract]
    public class MiJingRoom
    {
        /// <summary>
        /// Configuration ID of the room; Data resolves it through SourceCache.
        /// </summary>
        [ProtoMember(1)]
        public int RoomID;

        [ProtoMember(2)]
        public bool IsUnlock;

        [ProtoMember(3)]
        public bool IsSafeHouse;

        #region 价值极低的数据

        /// <summary>
        /// Has no ProtoMember, so this list is not serialized. Only the per-type lists below, tags
        /// 4 to 10, survive a round trip. A new or deserialized room starts with EventList empty.
        /// </summary>
        public List<IMiJingEvent> EventList = new List<IMiJingEvent>();

        #endregion

        [ProtoMember(4)]
        public List<MiJingChest> ChestList = new List<MiJingChest>();

        [ProtoMember(5)]
        public List<MiJingDoor> DoorList = new List<MiJingDoor>();

        [ProtoMember(6)]
        public List<MiJingMine> MineList = new List<MiJingMine>();

        [ProtoMember(7)]
        public List<MiJingGear> GearList = new List<MiJingGear>();

        [ProtoMember(8)]
        public List<MiJingMonster> MonsterList = new List<MiJingMonster>();

        [ProtoMember(9)]
        public List<MiJingSequanceSummon> SequanceSummonList = new List<MiJingSequanceSummon>();

        [ProtoMember(10)]
        public List<MiJingNPC> NPCList = new List<MiJingNPC>();

        /// <summary>
        /// Looks up the room configuration by RoomID each time it is read.
        /// </summary>
        public MiJingRoomSource Data
        {
            get { return SourceCache<MiJingRoomSource>.GetSource(RoomID); }
        }
    }

    /// <summary>
    /// 战斗中挑战者
    /// </summary>
    [ProtoContract]
    public class MiJingChallangeGamer
    {
        /// <summary>
        /// One entry per gamer in a monster's ChallengeList, recording when that gamer joined the
        /// challenge.
        /// </summary>
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public DateTime JoinTime;
    }

    /// <summary>
    /// 挑战怪物的英雄
    /// </summary>
    [ProtoContract]
    public class MiJingChallengeHero
    {
        /// <summary>
        /// Names one hero by owner and hero ID; MiJingMonster.HeroList holds these.
        /// </summary>
        [ProtoMember(1)]
        public Guid GamerID;
        [ProtoMember(2)]
        public int HeroID;
    }

    /// <summary>
    /// 玩家任务
    /// </summary>
    [ProtoContract]
    public class MiJingQuest
    {
        /// <summary>
        /// 组
        /// </summary>
        [ProtoMember(1)]
        public int Group;

        /// <summary>
        /// 进度触发类型
        /// </summary>
        [ProtoMember(2)]
        public ObjectiveTriggerType TriggerType;

        /// <summary>
        /// 数值
        /// </summary>
        [ProtoMember(3)]
        public int TriggerValue;

        /// <summary>
        /// 实际值
        /// </summary>
        [ProtoMember(4)]
        public int Status;

        /// <summary>
        /// 目标值
        /// </summary>
        [ProtoMember(5)]
        public int MaxStatus;

        /// <summary>
        /// 奖励积分
        /// </summary>
        [ProtoMember(6)]
        public int Score;

        /// <summary>
        /// Complete once Status reaches MaxStatus, and overshoot still counts. Status 5 with
        /// MaxStatus 3 is complete, and a MaxStatus of 0 or less is complete from the start.
        /// </summary>
        public bool HasComplete
        {
            get { return Status >= MaxStatus; }
        }
    }

    /// <summary>
    /// 秘境怪物奖励集 
    /// </summary>
    [ProtoContract]
    public class MiJingReward : ISourceEntity
    {
        /// <summary>
        /// Keeps RewardList non-null for new instances, since Serialize loops over it without a
        /// null check.
        /// </summary>
        public MiJingReward()
        {
            RewardList = new List<MaterialItem>();
        }

        /// <summary>
        /// 该难度下的积分要求
        /// </summary>
        [ProtoMember(1)]
        public int Score { get; set; }

        /// <summary>
        /// 该难度下的基础奖励
        /// </summary>
        [ProtoMember(2)]
        public List<MaterialItem> RewardList { get; set; }

        [ProtoMember(3)]
        public int DifficultLevel { get; set; }

        /// <summary>
        /// Writes Score, then each reward item followed by '*', then DifficultLevel, with a '$'
        /// after each of the three groups. Score 100, items serialized as A and B, and level 3 give
        /// 100$A*B*$3$. Item text must not contain '$' or '*', or Deserialize will cut it at the
        /// wrong place.
        /// </summary>
        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(Score).Append("$");
            foreach (MaterialItem i in RewardList)
            {
                builder.Append(i.Serialize()).Append("*");
            }
            builder.Append("$");
            builder.Append(DifficultLevel).Append("$");
            return builder.ToString();
        }

        /// <summary>
        /// Reverses Serialize by position. Group 0 is Score, group 1 is split on '*' into
        /// MaterialItem entries, and group 2 is DifficultLevel. GetInt is given 0 as its default
        /// for both numbers.
        /// </summary>
        public void Deserialize(string data)
        {
            string[] group = data.SplitTrim("$");
            Score = group.GetInt(0, 0);
            RewardList = SerializationHelper.DeserializeEntityList<MaterialItem>(group.Get(1).SplitTrim("*").ToList());
            DifficultLevel = group.GetInt(2, 0);
        }
    }

    /// <summary>
    /// 秘境产出的怪物
    /// </summary>
    [ProtoContract]
    public class MiJingEnemy
    {
        [ProtoMember(1)]
        public int DifficultLevel;

        [ProtoMember(2)]
        public CopyEnemy Enemy;
    }

    /// <summary>
    /// 挑战奖励展示物品
    /// </summary>
    [ProtoContract]
    public class MiJingShowMaterialItem : ISourceEntity
    {
        [ProtoMember(1)]
        public int DifficultyLevel;
        [ProtoMember(2)]
        public MaterialItem MaterialItem;

        /// <summary>
        /// Produces level$item$; for example, level 2 with an item serializing to X gives 2$X$.
        /// MaterialItem must be set, because it is dereferenced without a check.
        /// </summary>
        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(DifficultyLevel).Append("$");
            builder.Append(MaterialItem.Serialize()).Append("$");
            return builder.ToString();
        }

        /// <summary>
        /// Replaces MaterialItem with a fresh instance and fills it from group 1. An empty string
        /// is passed as the default for that group.
        /// </summary>
        public void Deserialize(string data)
        {
            string[] group = data.SplitTrim("$");
            DifficultyLevel = group.GetInt(0, 0);
            MaterialItem = new MaterialItem();
            MaterialItem.Deserialize(group.GetString(1, string.Empty));
        }
    }

    /// <summary>
    /// Pairs a difficulty level with an integer requirement, stored as level$require$. Level 4 with
    /// a requirement of 1500 becomes 4$1500$.
    /// </summary>
    [ProtoContract]
    public class DifficultRequireInt : ISourceEntity
    {
        [ProtoMember(1)]
        public int DifficultyLevel;
        [ProtoMember(2)]
        public int Require;

        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(DifficultyLevel).Append("$");
            builder.Append(Require).Append("$");
            return builder.ToString();
        }

        /// <summary>
        /// Splits on '$' and reads both fields by position, each with 0 as the default.
        /// </summary>
        public void Deserialize(string data)
        {
            string[] group = data.SplitTrim("$");
            DifficultyLevel = group.GetInt(0, 0);
            Require = group.GetInt(1, 0);
        }
    }

    /// <summary>
    /// 秘境变量
    /// </summary>
    [ProtoContract]
    public class MiJingVar
    {
        /// <summary>
        /// The attribute still applies to Type despite the blank line below it.
        /// </summary>
        [ProtoMember(1)]

        public MiJingVarType Type;

        [ProtoMember(2)]
        public int Value;
    }

    /// <summary>
    /// 秘境卡牌
    /// </summary>
    [ProtoContract]
    public class MiJingCard
    {
        [ProtoMember(1)]
        public int Index;

        [ProtoMember(2)]
        public MiJingCardType Type;

        [ProtoMember(3)]
        public int DropGroupID;

        [ProtoMember(4)]
        public Item Item;//物品掉落数值掉落复用也复用该类

        [ProtoMember(5)]
        public int CostValue;

        [ProtoMember(6)]
        public GameValueType CostType;

        /// <summary>
        /// A card counts as opened as soon as Item is filled. Item is the only marker, whichever
        /// kind of drop filled it.
        /// </summary>
        public bool HasOpen { get { return Item != null; } }
    }

    /// <summary>
    /// Difficulty and score pair kept in MiJingGamer.ScoreRecordList.
    /// </summary>
    [ProtoContract]
    public class MiJingMemberScoreRecord
    {
        [ProtoMember(1)]
        public int Difficulty;

        [ProtoMember(2)]
        public int Score;
    }

    /// <summary>
    /// Not a ProtoContract, so protobuf-net never serializes it. It links two rooms, giving a Unity
    /// Vector2 position and a door tag for each end plus a transport flag.
    /// </summary>
    public class MiJingPath
    {
        public int FromRoom;
        public int ToRoom;
        public bool IsTransport;
        public Vector2 FromAxis;
        public Vector2 ToAxis;
        public string FromDoorTag;
        public string ToDoorTag;
    }

    /// <summary>
    /// 世界Boss挑战伤害表
    /// </summary>
    [ProtoContract]
    public class BossDamageTable
    {
        /// <summary>
        /// A parameterless constructor kept beside the gamer constructor; protobuf-net creates
        /// instances through it by default.
        /// </summary>
        public BossDamageTable()
        {
        }

        /// <summary>
        /// Starts a damage entry for one gamer with TotalDamage at 0.
        /// </summary>
        public BossDamageTable(Guid gamerID)
        {
            GamerID = gamerID;
        }

        /// <summary>
        /// 挑战玩家ID
        /// </summary>
        [ProtoMember(1)]
        public Guid GamerID;

        /// <summary>
        /// 累加伤害
        /// </summary>
        [ProtoMember(2)]
        public long TotalDamage;
    }

    /// <summary>
    /// One invite entry per gamer; Status tracks that application.
    /// </summary>
    [ProtoContract]
    public class MiJingInvite
    {
        [ProtoMember(1)]
        public Guid GamerID;

        /// <summary>
        /// 自荐中、被邀请中、等待回应
        /// </summary>
        [ProtoMember(2)]
        public MiJingApplyStatus Status;
    }

    /// <summary>
    /// Listing summary of a MiJing: its IDs, remaining seconds, creator name, apply status, boss
    /// level and health, participant count and mode.
    /// </summary>
    [ProtoContract]
    public class MiJingDisplay
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public int MiJingID;

        [ProtoMember(3)]
        public int RemainSeconds;

        [ProtoMember(4)]
        public string CreateGamerName;

        [ProtoMember(5)]
        public MiJingApplyStatus ApplyStatus;

        [ProtoMember(6)]
        public int BossLevel;

        /// <summary>
        /// Boss血量
        /// </summary>
        [ProtoMember(7)]
        public double ProgressPercent;

        /// <summary>
        /// 当前参与人数
        /// </summary>
        [ProtoMember(8)]
        public int CurrentNumber;

        [ProtoMember(9)]
        public MiJingMode Mode;

        public MiJingDisplay() { }

        /// <summary>
        /// IsMine has no ProtoMember, so it is never serialized and reads false on deserialized
        /// instances until it is set.
        /// </summary>
        public bool IsMine { get; set; }
    }
}
