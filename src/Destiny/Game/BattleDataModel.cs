/*
 * Plain data holders for a battle: per-hero and per-god statistics records, one dialogue entry, a
 * unit spawn description and two protobuf-serialized stone records. The hero and god models share
 * the same per-ability record types as dictionary values, so changing BattleStatisticAbility or
 * BattleStatisticBeHurt changes both. The classes hold state only; nothing here fills or totals
 * them. The two stone records read their descriptive data from the static SourceCache tables each
 * time a property is read, keyed by their own IDs.
 */
using Destiny.Framework;

using System;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// 角色数据模型
    /// </summary>
    public class BattleHeroDataModel
    {

        /// <summary>
        /// 技能ID-技能对应的统计数据
        /// </summary>
        public Dictionary<string, BattleStatisticAbility> DictAbilityIDToHurt = new Dictionary<string, BattleStatisticAbility>();
        /// <summary>
        /// 被攻击key-被谁攻击统计数据（继承层级数据）
        /// </summary>
        public Dictionary<string, BattleStatisticBeHurt> DictKeyToBeHurt = new Dictionary<string, BattleStatisticBeHurt>();

        /// <summary>
        /// 治疗技能ID-技能对应的统计数据
        /// </summary>
        public Dictionary<string, BattleStatisticAbility> DictAbilityIDToHeal = new Dictionary<string, BattleStatisticAbility>();
        /// <summary>
        /// buff技能ID-技能对应的统计数据,第二个参数表示是施加的BUFF(1)还是受到的BUFF(0)
        /// </summary>
        public Dictionary<string, BattleStatisticBuffControl> DictAiblityID_IsCasterToBuff = new Dictionary<string, BattleStatisticBuffControl>();

        /// <summary>
        /// break技能分析记录<abilityid,<技能内病<buffid,buff数据>>>
        /// </summary>
        public Dictionary<int, BattleStatisticBuffControl> DictAiblityIDToBreak = new Dictionary<int, BattleStatisticBuffControl>();

        /// <summary>
        /// dispel技能分析记录<abilityid,<技能内病<buffid,buff数据>>>
        /// </summary>
        public Dictionary<int, BattleStatisticBuffControl> DictAiblityIDToDispel = new Dictionary<int, BattleStatisticBuffControl>();


        ///最终数据供客户端使用
        public BattleHeroInfo HeroInfo;
        /// <summary>
        /// These totals are separate fields with no link to the dictionaries above. Nothing in this
        /// class derives them, so whatever code updates the dictionaries has to update these values
        /// itself.
        /// </summary>
        public int MobID;
        public int LiveTime;
        public bool IsDead;
        public int Damage;
        public int Heal;
        public int Hurt;
        public int BuffCount;
        public int BreakCount;
        public int DispelCount;
        public int BuffTime;
        public int GetHeal;

    }

    /// <summary>
    /// Value type of the hurt and heal dictionaries in both BattleHeroDataModel and
    /// BattleGodDataModel.
    /// </summary>
    public class BattleStatisticAbility
    {
        public int AbilityID;
        public int Lv;

        /// <summary>
        /// Value, Min, Max and Avg carry no update logic. Avg is not computed from Value and
        /// CastTimes here, so it holds whatever was last assigned.
        /// </summary>
        public int Value;
        public int Min;
        public int Max;
        public int Avg;
        //使用次数
        public int CastTimes;
        public int CriticalTimes;
        public int DodgeTimes;

        
        //命中数据
        public int StoneID;
        public bool IsVampire;
        /// <summary>
        /// Not initialised, so it stays null until a list is assigned. Readers have to allow for
        /// null.
        /// </summary>
        public List<int> AbilityIDAssist;


        public DamageType Type;
    }

    /// <summary>
    /// Value type of DictKeyToBeHurt in both models. It keeps one attacker's running total together
    /// with a breakdown of that total by ability.
    /// </summary>
    public class BattleStatisticBeHurt
    {
        public int ID;
        public bool IsDestiny;
        public BattleHeroInfo Hero;
        public bool Kill;
        public int Hurt;
        public int DestinyLevel;

        /// <summary>
        /// Created with each instance, so it is non-null unless replaced. The Hurt total above is a
        /// separate field and is not recomputed from these entries.
        /// </summary>
        public Dictionary<string, BattleStatisticBeHurtItem> DictAbilityIDToItem = new Dictionary<string, BattleStatisticBeHurtItem>();
    }

    public class BattleStatisticBeHurtItem
    {
        public int AbilityID;
        public int Hurt;
        public DamageType Type;
    }

    /// <summary>
    /// Mirrors BattleHeroDataModel with these differences: the buff dictionary is keyed by int
    /// rather than by string, and it has no HeroInfo, MobID, LiveTime, IsDead or BuffCount.
    /// </summary>
    public class BattleGodDataModel
    {
        /// <summary>
        /// 技能ID-技能对应的统计数据
        /// </summary>
        public Dictionary<string, BattleStatisticAbility> DictAbilityIDToHurt = new Dictionary<string, BattleStatisticAbility>();
        /// <summary>
        /// 被攻击key-被谁攻击统计数据（继承层级数据）
        /// </summary>
        public Dictionary<string, BattleStatisticBeHurt> DictKeyToBeHurt = new Dictionary<string, BattleStatisticBeHurt>();

        /// <summary>
        /// 治疗技能ID-技能对应的统计数据
        /// </summary>
        public Dictionary<string, BattleStatisticAbility> DictAbilityIDToHeal = new Dictionary<string, BattleStatisticAbility>();


        /// <summary>
        /// buff技能ID-技能对应的统计数据
        /// </summary>
        public Dictionary<int, BattleStatisticBuffControl> DictAiblityIDToBuff = new Dictionary<int, BattleStatisticBuffControl>();

        /// <summary>
        /// break技能分析记录<abilityid,<技能内病<buffid,buff数据>>>
        /// </summary>
        public Dictionary<int, BattleStatisticBuffControl> DictAiblityIDToBreak = new Dictionary<int, BattleStatisticBuffControl>();

        /// <summary>
        /// dispel技能分析记录<abilityid,<技能内病<buffid,buff数据>>>
        /// </summary>
        public Dictionary<int, BattleStatisticBuffControl> DictAiblityIDToDispel = new Dictionary<int, BattleStatisticBuffControl>();


        ///最终数据供客户端使用
        public int GodID;
        public int GodLevel;
        public int Damage;
        public int Heal;
        public int Hurt;
        public int BreakCount;
        public int DispelCount;
        public int BuffTime;
        public int GetHeal;

    }

    /// <summary>
    /// Describes one dialogue step in battle. The meaning of Index depends on Type, as described
    /// below.
    /// </summary>
    public class BattleTalkModel
    {
        public BattleTalkType Type;
        /// <summary>
        /// 对话内容所在Index
        ///     Type = Normal时，表示对话所在Index
        ///     Type = Story时，表示Story所对应的索引
        /// </summary>
        public int Index;
        public string Content;
        public List<Step> ListStep;
        public string Value;
        public string Value2;
        public bool UseStory;

        public bool StoryAfterToServer;
        public bool CanClick;

        /// <summary>
        /// A new instance always starts clickable. Every other field keeps its default of null, 0
        /// or false until set.
        /// </summary>
        public BattleTalkModel()
        {
            CanClick = true;
        }
    }

    /// <summary>
    /// Describes one unit to place in a battle: asset path, transforms, stat scaling factors and
    /// behaviour flags. HasShadow is the only field given a non-default starting value, true.
    /// </summary>
    public class BattleUnitData
    {
        public string id;
        public string loadPath;
        public bool HasShadow = true;
        public string unitTag;
        public FacadeCategoryEnum category;
        public FacadeCategoryEnum originalCategory;
        public AIEnum ai;

        public UnityEngine.Vector3 position;       //位置
        public UnityEngine.Vector3 rotation;       //旋转
        public UnityEngine.Vector3 scale;          //缩放
        public UnityEngine.Vector3 offsetPosition; // 站位偏移
        public UnityEngine.GameObject initedUnit;  //直接初始化的对象

        public int level;
        public int rank;
        public int MobID;
        public double HPFactor;
        public double APFactor;
        public double DPFactor;
        public string ActionList;
        public int AbilityLevel;
        public float Delay;
        public int mapIndex;
        public bool IsLast;
        public float ColliderModify; // 碰撞体高度偏移
        public float Height;         // 单位高度
        public EliteType EliteType;  //精英标记
        public int AttributeID;
        public int npcid;
        public bool recordHP;
        public string SystemUniqueTag;
        public bool stopPlayVoice;
    }

    /// <summary>
    /// Only members tagged with ProtoMember are serialized, using tags 1 to 13. Name and Data are
    /// not serialized and are looked up again from AbilityID and ID after loading. Protobuf matches
    /// values by tag number rather than by field order, so existing tags must keep their numbers.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class DestinyData
    {
        [ProtoBuf.ProtoMember(1)]
        public int AbilityID;
        [ProtoBuf.ProtoMember(2)]
        public int ColorType;
        [ProtoBuf.ProtoMember(3)]
        public int CoolDown;
        [ProtoBuf.ProtoMember(4)]
        public int Index;
        [ProtoBuf.ProtoMember(5)]
        public string Icon;
        [ProtoBuf.ProtoMember(6)]
        public bool isSpecial;
        [ProtoBuf.ProtoMember(7)]
        public int Level;
        [ProtoBuf.ProtoMember(8)]
        public int InnerCD;
        [ProtoBuf.ProtoMember(9)]
        public int CurrentInnerCD;
        [ProtoBuf.ProtoMember(10)]
        public int Chance;
        [ProtoBuf.ProtoMember(11)]
        public int SoundID;
        [ProtoBuf.ProtoMember(12)]
        public StoneEffectType EffectType;
        [ProtoBuf.ProtoMember(13)]
        public int ID;
        /// <summary>
        /// Reads the AbilitySource cache on every access rather than storing the name, so the
        /// result follows the current cache entry for AbilityID.
        /// </summary>
        public string Name { get { return SourceCache<AbilitySource>.GetSource(AbilityID).Name; } }

        /// <summary>
        /// Looked up from the StoneSource cache by ID on each read, so changing ID changes what
        /// this returns.
        /// </summary>
        public StoneSource Data { get { return SourceCache<StoneSource>.GetSource(ID); } }

        /// <summary>
        /// Copies all thirteen serialized fields into a new instance. Icon ends up shared as the
        /// same string object, which cannot change because strings are immutable.
        /// </summary>
        public DestinyData Copy()
        {
            DestinyData d = new DestinyData();
            d.ID = ID;
            d.AbilityID = AbilityID;
            d.ColorType = ColorType;
            d.CoolDown = CoolDown;
            d.Index = Index;
            d.Icon = Icon;
            d.isSpecial = isSpecial;
            d.Level = Level;
            d.InnerCD = InnerCD;
            d.CurrentInnerCD = CurrentInnerCD;
            d.Chance = Chance;
            d.SoundID = SoundID;
            d.EffectType = EffectType;
            return d;
        }

    }
    /// <summary>
    /// A smaller stone record in which only AbilityID, ID and Index are serialized. Type, colour,
    /// sound and effect are not stored; they are read from the StoneSource for ID whenever a
    /// property is accessed.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class DestinyOperatorData
    {
        [ProtoBuf.ProtoMember(1)]
        public int AbilityID;
        [ProtoBuf.ProtoMember(2)]
        public int ID;
        [ProtoBuf.ProtoMember(3)]
        public int Index;

        public StoneSource Data { get { return SourceCache<StoneSource>.GetSource(ID); } }
        public bool isSpecial { get { return Data.Type == StoneType.Special; } }
        /// <summary>
        /// Rarity is shifted down by one, so a rarity with numeric value 1 gives colour 0 and a
        /// value of 3 gives 2. When the cache returns null for ID, the result is also 0.
        /// </summary>
        public int ColorType { get { if (Data == null) return 0; return (int)Data.Rarity - 1; } }
        public int SoundID { get { return Data.SoundID; } }
        public StoneEffectType EffectType { get { return Data.EffectType; } }

        /// <summary>
        /// Copies ID and AbilityID. Since isSpecial, ColorType, SoundID and EffectType are all
        /// computed from ID, the copy reports the same stone data as the original.
        /// </summary>
        public DestinyOperatorData Copy()
        {
            DestinyOperatorData d = new DestinyOperatorData();
            d.ID = ID;
            d.AbilityID = AbilityID;
            return d;
        }
    }

    /// <summary>
    /// 特技动画状态
    /// </summary>
    public class AnimatorEnum
    {
        /// <summary>
        /// Every constant's value is the same text as its own name, so code can compare animation
        /// state strings against these constants directly.
        /// </summary>
        public const string Idle = "Idle";
        /// <summary>
        /// 跑动动画名称
        /// </summary>
        public const string Run = "Run";
        /// <summary>
        /// 死亡动画名称
        /// </summary>
        public const string Dead = "Dead";
        /// <summary>
        /// 攻击动画名称
        /// </summary>
        public const string Attack01 = "Attack01";
        /// <summary>
        /// 攻击2动画名称
        /// </summary>
        public const string Attack02 = "Attack02";
        /// <summary>
        /// 技能1动画名称
        /// </summary>
        public const string Skill01 = "Skill01";
        /// <summary>
        /// 技能动画名称
        /// </summary>
        public const string Skill02 = "Skill02";
        /// <summary>
        /// 受击动画名称
        /// </summary>
        public const string Takeattack = "Takeattack";
        /// <summary>
        /// 胜利动画名称
        /// </summary>
        public const string Win = "Win";
    }
}
