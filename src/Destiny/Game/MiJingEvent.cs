/*
 * Defines the event objects placed in MiJing rooms. Monsters, doors, chests, mines, gears and
 * summon sequences each implement IMiJingEvent with a Tag, a Type fixed by the class and a RoomID.
 * MiJingRoom keeps each kind in its own serialized list. Monsters track health either as a pool
 * with a running kill total or as a stored ratio. SequanceSummon also writes itself as
 * '^'-separated text for source data.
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
    /// A monster event. Its lists record who challenged it and with which heroes, the battle report
    /// IDs, feature battles and the events it releases next.
    /// </summary>
    [ProtoContract]
    public class MiJingMonster : IMiJingEvent
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        [ProtoMember(1)]
        public string Tag { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        [ProtoMember(2)]
        public MiJingEventType Type
        {
            // Getter returns a constant and the setter is empty. The type is still written under
            // tag 2, but any value read back is dropped, so Type always matches the class.
            get { return MiJingEventType.Monster; }
            set { }
        }
        
        /// <summary>
        /// 所属房间ID
        /// </summary>
        [ProtoMember(3)]
        public int RoomID { get; set; }

        /// <summary>
        /// 战斗ID
        /// </summary>
        [ProtoMember(4)]
        public int BattleID;

        /// <summary>
        /// 血池容量
        /// </summary>
        [ProtoMember(21)]
        public long TotalHP;

        /// <summary>
        /// 斩杀血量累计
        /// </summary>
        [ProtoMember(22)]
        public long KillHP;

        /// <summary>
        /// HP比例
        /// </summary>
        [ProtoMember(5)]
        public double HPRatio;

        /// <summary>
        /// 当前HP百分比
        /// </summary>
        public double HPPercent
        {
            // Prefers the HP pool: when TotalHP is positive, health is the share not yet killed,
            // and the stored HPRatio is used only when there is no pool.
            get
            {
                if (TotalHP <= 0)
                {
                    return HPRatio;
                }
                // Multiplying by 1d makes the division floating point. With TotalHP 1000 and
                // KillHP 250 the result is 0.75 instead of an integer 0. Nothing clamps it, so
                // KillHP 1200 gives -0.2.
                return (TotalHP - KillHP)  * 1d / TotalHP;
            }
        }

        /// <summary>
        /// 挑战列表
        /// </summary>
        [ProtoMember(6)]
        public List<MiJingChallangeGamer> ChallengeList = new List<MiJingChallangeGamer>();

        /// <summary>
        /// 当前怪物死亡状态
        /// </summary>
        [ProtoMember(7)]
        public MiJingMonsterStatus Status;

        /// <summary>
        /// 是否Boss
        /// </summary>
        [ProtoMember(8)]
        public bool IsFinalBoss;

        /// <summary>
        /// 挑战英雄
        /// </summary>
        [ProtoMember(9)]
        public List<MiJingChallengeHero> HeroList = new List<MiJingChallengeHero>();

        /// <summary>
        /// 下一个事件触发
        /// </summary>
        [ProtoMember(10)]
        public List<ReleaseEvent> NextEventList = new List<ReleaseEvent>();

        /// <summary>
        /// 战斗报告列表
        /// </summary>
        [ProtoMember(11)]
        public List<Guid> BattleResultList = new List<Guid>();

        [ProtoMember(12)]
        public List<MiJingMonsterFeatureBattle> FeatureBattleList = new List<MiJingMonsterFeatureBattle>();

        [ProtoMember(13)]
        public bool HasTriggered;

        /// <summary>
        /// 怪物积分
        /// </summary>
        [ProtoMember(15)]
        public int Score;

        [ProtoMember(16)]
        public bool InheritScore;

        [ProtoMember(17)]
        public int HighScore;

        [ProtoMember(18)]
        public bool IgnoreFail;

        [ProtoMember(19)]
        public bool HasRemoved;

        /// <summary>
        /// 多次挑战项目中的挑战次数
        /// </summary>
        [ProtoMember(20)]
        public int MultipleChallengeNumber;       
    }

    /// <summary>
    /// 门
    /// </summary>
    [ProtoContract]
    public class MiJingDoor : IMiJingEvent
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        [ProtoMember(1)]
        public string Tag { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        [ProtoMember(2)]
        public MiJingEventType Type
        {
            // Same constant-type pattern as MiJingMonster: tag 2 is written, but the value read
            // back is ignored.
            get { return MiJingEventType.Door; }
            set { }
        }

        /// <summary>
        /// 所属房间ID
        /// </summary>
        [ProtoMember(3)]
        public int RoomID { get; set; }

        /// <summary>
        /// 锁住后要通往的房间
        /// </summary>
        [ProtoMember(4)]
        public int NextRoomID;

        /// <summary>
        /// 打开此门需要触发的事件
        /// </summary>
        [ProtoMember(5)]
        public List<string> RequireEventTagList = new List<string>();

        /// <summary>
        /// 打开此门需要的属性
        /// </summary>
        [ProtoMember(6)]
        public List<int> RequireFeatureList = new List<int>();

        /// <summary>
        /// 打开此门需要的物品
        /// </summary>
        [ProtoMember(7)]
        public List<Item> RequireItemList = new List<Item>();

        /// <summary>
        /// 是否已打开
        /// </summary>
        [ProtoMember(8)]
        public bool IsOpen;

        /// <summary>
        /// 打开此门需要的角色
        /// </summary>
        [ProtoMember(9)]
        public List<MiJingRoleRequire> RequireRoleList = new List<MiJingRoleRequire>();
    }

    /// <summary>
    /// 宝箱
    /// </summary>
    [ProtoContract]
    public class MiJingChest: IMiJingEvent
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        [ProtoMember(1)]
        public string Tag { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        [ProtoMember(2)]
        public MiJingEventType Type
        {
            // Fixed to Chest; incoming values are dropped by the empty setter.
            get { return MiJingEventType.Chest; }
            set { }
        }

        /// <summary>
        /// 所属房间ID
        /// </summary>
        [ProtoMember(3)]
        public int RoomID { get; set; }

        /// <summary>
        /// 掉落组ID
        /// </summary>
        [ProtoMember(4)]
        public int ItemDropGroupID;
        
        /// <summary>
        /// 数值产出变量
        /// </summary>
        [ProtoMember(5)]
        public List<GameValue> GameValueList = new List<GameValue>();

        /// <summary>
        /// 已经拾取过的玩家ID
        /// </summary>
        [ProtoMember(6)]
        public List<Guid> PickedGamerList = new List<Guid>();
    }

    /// <summary>
    /// 矿点
    /// </summary>
    [ProtoContract]
    public class MiJingMine : IMiJingEvent
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        [ProtoMember(1)]
        public string Tag { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        [ProtoMember(2)]
        public MiJingEventType Type
        {
            // Fixed to Mine; incoming values are dropped by the empty setter.
            get { return MiJingEventType.Mine; }
            set { }
        }

        /// <summary>
        /// 所属房间ID
        /// </summary>
        [ProtoMember(3)]
        public int RoomID { get; set; }

        /// <summary>
        /// 掉落组ID
        /// </summary>
        [ProtoMember(4)]
        public int ItemDropGroupID;

        /// <summary>
        /// 数值产出变量
        /// </summary>
        [ProtoMember(5)]
        public List<GameValue> GameVlueList = new List<GameValue>();

        /// <summary>
        /// 已经拾取过的玩家ID
        /// </summary>
        [ProtoMember(6)]
        public List<Guid> PickedGamerList = new List<Guid>();
    }

    /// <summary>
    /// 机关
    /// </summary>
    [ProtoContract]
    public class MiJingGear : IMiJingEvent
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        [ProtoMember(1)]
        public string Tag { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        [ProtoMember(2)]
        public MiJingEventType Type
        {
            // Fixed to Gear; incoming values are dropped by the empty setter.
            get { return MiJingEventType.Gear; }
            set { }
        }

        /// <summary>
        /// 所属房间ID
        /// </summary>
        [ProtoMember(3)]
        public int RoomID { get; set; }
        
        /// <summary>
        /// 最大触发次数
        /// </summary>
        [ProtoMember(4)]
        public int MaxTriggerTimes;

        /// <summary>
        /// 触发此机关需要的物品
        /// </summary>
        [ProtoMember(5)]
        public List<Item> RequireItemList = new List<Item>();

        /// <summary>
        /// 触发此机关需要触发的事件
        /// </summary>
        [ProtoMember(6)]
        public List<string> RequireEventTagList = new List<string>();

        /// <summary>
        /// 已经触发的次数
        /// </summary>
        [ProtoMember(7)]
        public int TriggerTimes;

        /// <summary>
        /// 是否消耗物品
        /// </summary>
        [ProtoMember(8)]
        public bool ConsumeItem;

        /// <summary>
        /// Spent once TriggerTimes reaches MaxTriggerTimes. With a maximum of 3 it stays
        /// triggerable until the third trigger is counted, and a maximum of 0 or less counts as
        /// spent from the start.
        /// </summary>
        public bool HasTriggered
        {
            get { return TriggerTimes >= MaxTriggerTimes; }
        }
    }

    /// <summary>
    /// 一串突然出现的召唤
    /// </summary>
    [ProtoContract]
    public class MiJingSequanceSummon : IMiJingEvent
    {
        /// <summary>
        /// 唯一标识
        /// </summary>
        [ProtoMember(1)]
        public string Tag { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        [ProtoMember(2)]
        public MiJingEventType Type
        {
            // Fixed to SequanceSummon; incoming values are dropped by the empty setter.
            get { return MiJingEventType.SequanceSummon; }
            set { }
        }

        /// <summary>
        /// 所属房间ID
        /// </summary>
        [ProtoMember(3)]
        public int RoomID { get; set; }
        
        /// <summary>
        /// 召唤列表
        /// </summary>
        [ProtoMember(4)]
        public List<SequanceSummon> SummonList = new List<SequanceSummon>();
    }

    /// <summary>
    /// One summon chain: an ordered list of strings, the room it belongs to, and the event tag that
    /// all of its monsters are bound to.
    /// </summary>
    [ProtoContract]
    public class SequanceSummon : ISourceEntity
    {
        [ProtoMember(1)]
        public List<string> Sequace = new List<string>();

        [ProtoMember(2)]
        public int RoomID;

        //所有的怪物将绑定到这个触发器上
        [ProtoMember(3)]
        public string EventTag;

        /// <summary>
        /// Joins the sequence with ',' and ends each field with '^'. Entries m1 and m2, room 5 and
        /// tag t give m1,m2^5^t^.
        /// </summary>
        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(string.Join(",", Sequace.Select(i => i).ToArray())).Append("^");
            builder.Append(RoomID).Append("^");
            builder.Append(EventTag).Append("^");
            return builder.ToString();
        }


        public void Deserialize(string data)
        {
            // A plain Split on '^' leaves an empty last piece after the final '^'. Only indices 0
            // to 2 are read, so that piece is ignored.
            string[] group = data.Split(new char[] { '^' });
            // The sequence is split again on ',', so no entry may contain ',' or '^' and still
            // round-trip intact.
            Sequace = group.GetString(0, string.Empty).SplitTrim(",").ToList();
            RoomID = group.GetInt(1, 0);
            EventTag = group.GetString(2, string.Empty);
        }
    }  
}
