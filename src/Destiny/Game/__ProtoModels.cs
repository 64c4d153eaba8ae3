/*
 * Defines two protobuf-net contracts on either side of a battle. BattleInfoVar describes the
 * battle to run: identifiers for the content it belongs to, monster stat ratios and per-character
 * HP data. BattleResult carries the outcome back and gathers per-character statistics while the
 * battle plays out. Wire compatibility depends on the ProtoMember numbers, not on field order or
 * names. A BattleResult is filled in stages: InitHPChange copies the starting HP-change entries
 * with zero change, and InitHeroRecord registers each tracked character. RecordHPChange,
 * RecordDamage and RecordAbilityUse then update those entries by source ID and skip IDs that have
 * no entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// 传递给战斗服务器的战斗初始化信息
    /// 需要有足够的属性来表征一次战斗
    /// 为了兼容老的服务器流程，所以添加的属性名、属性编号要兼容老的
    /// </summary>
    [ProtoContract]
    public class BattleInfoVar
    {
        /// <summary>
        /// 战役ID
        /// </summary>
        [ProtoMember(1)]
        public int CampaignID;

        /// <summary>
        /// 攻击目标ID（玩家ID）
        /// </summary>
        [ProtoMember(2)]
        public Guid TargetID;

        /// <summary>
        /// 副本ID
        /// </summary>
        [ProtoMember(3)]
        public int CopyID;

        /// <summary>
        /// 秘境战役ID
        /// </summary>
        [ProtoMember(4)]
        public int SecretLandID;

        /// <summary>
        /// 秘境战斗的唯一ID
        /// </summary>
        [ProtoMember(5)]
        public Guid SecretLandUniqueID;

        /// <summary>
        /// 目标城市ID
        /// </summary>
        [ProtoMember(6)]
        public int TownID;

        /// <summary>
        /// 广场战斗-要攻击的对手在广场上的位置（MyArenaSquarePosition.txt）
        /// </summary>
        [ProtoMember(7)]
        public int ArenaIndex;

        /// <summary>
        /// 角色HP信息
        /// </summary>
        [ProtoMember(13)]
        public List<HPData> HPData = new List<HPData>();

        /// <summary>
        /// 战斗中集成的Robot列表
        /// </summary>
        [ProtoMember(8)]
        public List<int> BattleList;

        /// <summary>
        /// 怪物HP增加百分比
        /// </summary>
        [ProtoMember(9)]
        public int MonsterHPRatio;

        /// <summary>
        /// 怪物攻击力百分比
        /// </summary>
        [ProtoMember(10)]
        public int MonsterAttackRatio;

        /// <summary>
        /// 公会驻守的NPCID
        /// </summary>
        [ProtoMember(11)]
        public Int32 NPCGuardID;

        /// <summary>
        /// 公会驻守的NPC对应的挂件
        /// </summary>
        [ProtoMember(12)]
        public string NPCGuardNodeTag;

        /// <summary>
        /// 在进行秘境战斗时，秘境的ID
        /// </summary>
        [ProtoMember(14)]
        public Guid MiJingID;

        /// <summary>
        /// 秘境战斗怪物的节点Tag
        /// </summary>
        [ProtoMember(15)]
        public string MiJingMonsterTag;

        /// <summary>
        /// 竞技场我方玩家，战斗中需要显示到界面上
        /// </summary>
        [ProtoMember(16)]
        public ArenaGamerDisplay MyArenaGamerDisplay;

        /// <summary>
        /// 竞技场敌人玩家，战斗中需要显示到界面上
        /// </summary>
        [ProtoMember(17)]
        public ArenaGamerDisplay TargetArenaGamerDisplay;

        /// <summary>
        /// 虚空试炼本次挑战的试炼 
        /// </summary>
        [ProtoMember(18)]
        public int VoidTestIndex;

        /// <summary>
	    /// 虚空试炼本次挑战的层数
	    /// </summary>
        [ProtoMember(19)]
        public int VoidTestFloor;

        /// <summary>
	    /// 动态等级系统最终调整等级差
	    /// </summary>
        [ProtoMember(20)]
        public int DynamicLevel;

        /// <summary>
        /// 隐藏事件ID
        /// </summary>
        [ProtoMember(21)]
        public int WorldQuestID;

        /// <summary>
        /// 怪物防御百分比
        /// </summary>
        [ProtoMember(22)]
        public int MonsterDefenceRatio;

        /// <summary>
        /// 怪物能力等阶
        /// </summary>
        [ProtoMember(23)]
        public int MonsterAbilityLevel;

        /// <summary>
        /// 秘境房间ID
        /// </summary>
        [ProtoMember(24)]
        public int MiJingRoomID;

        /// <summary>
        /// 战斗时间
        /// </summary>
        [ProtoMember(25)]
        public int BattleTime;

        /// <summary>
        /// 竞技场模式
        /// </summary>
        [ProtoMember(26)]
        public int ArenaMode;

        /// <summary>
        /// 杀敌数量
        /// </summary>
        [ProtoMember(27)]
        public int VoidTestKillNum;

        /// <summary>
        /// 天梯赛我方玩家，战斗中需要显示到界面上
        /// </summary>
        [ProtoMember(28)]
        public RankingMatchGamerDisplay MyRankingMatchGamerDisplay;

        /// <summary>
        /// 天梯赛敌人玩家，战斗中需要显示到界面上
        /// </summary>
        [ProtoMember(29)]
        public RankingMatchGamerDisplay TargetRankingMatchGamerDisplay;

        /// <summary>
        /// 战斗怪物ID
        /// </summary>
        [ProtoMember(30)]
        public int WantedID;

        /// <summary>
        /// 祭影生成挑战ID
        /// </summary>
        [ProtoMember(31)]
        public int SciamachyID;

        /// <summary>
        /// 血量变化数据
        /// </summary>
        [ProtoMember(32)]
        public List<HPChange> HPChangeList = new List<HPChange>();

        /// <summary>
        /// 是不是忽略石头热度
        /// </summary>
        [ProtoMember(33)]
        public Boolean IgnoreStoneWarm;

        /// <summary>
        /// 公会拼分活动的id
        /// </summary>
        [ProtoMember(34)]
        public Int32 GuildPointID;

        /// <summary>
        /// 是否禁止使用石头
        /// </summary>
        [ProtoMember(35)]
        public Boolean ForbidStone;//是否禁止使用石头
        /// <summary>
        /// 构造函数
        /// </summary>
        public BattleInfoVar()
        {
            // Only BattleList is created here; HPData and HPChangeList get their lists from field
            // initializers. Every other field keeps its default (0, null, Guid.Empty, false) until
            // set.
            BattleList = new List<int>();
        }
    }

    /// <summary>
    /// 战斗结果信息
    /// 需要有足够的属性以表达一次战斗结果
    /// </summary>
    [ProtoContract]
    public class BattleResult
    {
        /// <summary>
        /// BattleServer的BattleID
        /// </summary>
        [ProtoMember(1)]
        public Guid BattleID;

        /// <summary>
        /// 战斗状态
        /// </summary>
        [ProtoMember(2)]
        public BattleResultStatus Status;

        /// <summary>
        /// 战役星级
        /// </summary>
        [ProtoMember(3)]
        public int Star;

        /// <summary>
        /// 吃到的宝箱列表
        /// </summary>
        [ProtoMember(4)]
        public List<int> PickedChestList;

        /// <summary>
        /// 判定战斗结果的标准字串
        /// </summary>
        [ProtoMember(5)]
        public string MD5;

        /// <summary>
        /// 随机数种子
        /// </summary>
        [ProtoMember(6)]
        public int RandomSeed;

        /// <summary>
        /// 获胜方
        /// </summary>
        [ProtoMember(7)]
        public int WinGroup;

        /// <summary>
        /// 残血打飞机。HPList存储战斗中每个角色的血量数据。强制设置为可序列化
        /// </summary>
        [ProtoMember(8)]
        public List<HPData> HPList;

        /// <summary>
        /// 战斗时间
        /// </summary>
        [ProtoMember(9)]
        public int SpendTime;

        /// <summary>
        /// 残血打飞机。HPChangeList存储战斗中每个角色的损血统计
        /// </summary>
        [ProtoMember(10)]
        public List<HPChange> HPChangeList;

        /// <summary>
        /// 使用命运羁绊的次数
        /// </summary>
        [ProtoMember(11)]
        public int UseDestinyTimes;

        /// <summary>
        /// 残血打飞机。将战斗中角色的使用次数，平均等级，出伤记录等数据进行存储
        /// </summary>
        [ProtoMember(12)]
        public List<ProcessRecord> ProcessRecordList;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BattleResult()
        {
            // PickedChestList and ProcessRecordList start empty so additions need no null check.
            // HPList and HPChangeList are left null here and are created lazily by InitHPChange
            // and RecordHPChange.
            PickedChestList = new List<int>();
            ProcessRecordList = new List<ProcessRecord>();
        }

        public bool HasWin
        {
            get
            {
                // Every status except BattleResultStatus.Win yields false.
                return this.Status == BattleResultStatus.Win;
            }
        }

        /// <summary>
        /// 残血打飞机，由于BattleInfo数据是传到服务器10001协议中的，武魔舍利的数据生成与区分，需要在10001中请求生成，而10002协议中
        /// BattleResult信息不会再向服务器传送武魔舍利相关内容。此处创建出BattleResult的出伤对象数组，把10001协议中武魔舍利数据初始化好
        /// 也免得武魔的数据在10002中不存在，而不容易取到。
        /// </summary>
        /// <param name="list">根据10001传过来的BattleInfo中的hpChangeList装配成10002中heroList的样式</param>
        public void InitHPChange(List<HPChange> list)
        {
            // The list may still be null because the constructor leaves it unset. Entries are
            // appended, so calling this twice adds a second copy of every entry.
            if (HPChangeList == null)
            {
                HPChangeList = new List<HPChange>();
            }

            // list must be non-null. Each source entry becomes a fresh HPChange with HPChangeValue
            // reset to 0 and HPTotal, Type and SourceID copied, so later accumulation in
            // RecordHPChange changes these copies and never the caller's entries.
            for (int i = 0, m = list.Count; i < m; i++)
            {
                HPChange temp = new HPChange();
                temp.HPChangeValue = 0;
                temp.HPTotal = list[i].HPTotal;
                temp.Type = list[i].Type;
                temp.SourceID = list[i].SourceID;
                HPChangeList.Add(temp);
            }
        }

        /// <summary>
        /// 残血打飞机，记录战斗过程中角色掉血的状况
        /// </summary>
        /// <param name="hp">本次掉血数值</param>
        /// <param name="mobID">角色的ID</param>
        /// <param name="category">是英雄还是怪</param>
        /// <param name="maxHP">最大生命值</param>
        public void RecordHPChange(int hp, int mobID, FacadeCategoryEnum category, int maxHP)
        {
            // Both lists are created if absent, so this may run before InitHPChange, but then
            // nothing matches and the call has no effect.
            if (HPChangeList == null)
            {
                HPChangeList = new List<HPChange>();
            }

            // An entry matches when its type fits the category (Hero for FacadeCategoryEnum.Hero,
            // NPC for any other category) and its SourceID equals mobID. The loop does not stop at
            // a match, so every matching entry is updated.
            for (int i = 0, m = HPChangeList.Count; i < m; i++)
            {
                //按战斗参与者，在10002协议中保存的战斗血量变化数组，寻找出这个角色的数据。
                if ((category == FacadeCategoryEnum.Hero && HPChangeList[i].Type == HPDataType.Hero) ||
                    (category != FacadeCategoryEnum.Hero && HPChangeList[i].Type == HPDataType.NPC))
                {
                    if (HPChangeList[i].SourceID == mobID)
                    {
                        // hp is added with its sign as given; two calls with -120 and -80 lower
                        // HPChangeValue by 200.
                        HPChangeList[i].HPChangeValue += hp;
                    }
                }
            }

            if (HPList == null)
            {
                HPList = new List<HPData>();
            }

            // Same matching rule applied to HPList, which accumulates the change as a fraction of
            // maxHP rather than as a raw amount.
            for (int i = 0, m = HPList.Count; i < m; i++)
            {
                //按战斗参与者，在10002协议中保存的战斗血量变化数组，寻找出这个角色的数据。
                if ((category == FacadeCategoryEnum.Hero && HPList[i].Type == HPDataType.Hero) ||
                    (category != FacadeCategoryEnum.Hero && HPList[i].Type == HPDataType.NPC))
                {
                    if (HPList[i].SourceID == mobID)
                    {
                        // Multiplying by 1f forces float division: hp -250 with maxHP 1000 gives
                        // -0.25, where int division would give 0. A maxHP of 0 does not throw but
                        // yields an infinity, or NaN when hp is also 0.
                        float ratio = hp * 1f / maxHP;
                        HPList[i].HPChangeRatio += ratio;
                    }
                }
            }
        }

        /// <summary>
        /// 残血打飞机。一开始需要创建一个列表，记录战斗参与者，将记录实例放入列表中进行保存
        /// </summary>
        public void InitHeroRecord(int mobSourceID, int lv)
        {
            // No duplicate check is made; if the same ID is registered twice, GetRecordInstance
            // returns only the first record, so the second one gathers nothing.
            ProcessRecord record = new ProcessRecord();
            record.RecordType = ProcessRecordType.Hero;
            record.SourceID = mobSourceID;
            record.Level = lv;
            ProcessRecordList.Add(record);
        }

        /// <summary>
        /// 残血打飞机，记录战斗中伤害数据的入口函数
        /// </summary>
        /// <param name="damage">本次伤害对象</param>
        public void RecordDamage(BattleDamage damage)
        {
            //把伤害数值大于等于0的情况舍弃掉，因为大于0可能是吸血，治疗等情况。
            if (damage.Damage >= 0)
            {
                return;
            }

            // Statistics are credited to the character that dealt the hit, not to the one that
            // took it.
            int mobSourceID = damage.MobIDFrom;

            //按伤害者的角色id查到该角色对应的过程记录实例，记录实例内存储这个角色为了记录所跟踪的各种数据
            ProcessRecord record = this.GetRecordInstance(mobSourceID);
            if (record == null)
            {
                //为了避免一部分对象的的数据丢失，以及平民神器是侍从不在记录范围的尴尬情况，本处只处理问题Case，不弹出异常
                return;
            }

            //取出伤害一方负伤害的数值，并重新取正数，以此替代带正负的伤害数值
            RecordHeroDamage(record, damage);
        }

        /// <summary>
        /// 记录角色使用能力的频率情况
        /// </summary>
        /// <param name="mobSourceID"></param>
        /// <param name="abilityID"></param>
        public void RecordAbilityUse(int mobSourceID, int abilityID, int abilitylv)
        {
            // Lookup by the acting character's ID; characters never passed to InitHeroRecord get
            // no ability statistics.
            ProcessRecord record = this.GetRecordInstance(mobSourceID);
            if (record == null)
            {
                //没有找到对应的过程记录时，不做错误提示，直接返回不再继续统计这个部分。
                return;
            }
            this.RecordAbility(record, abilityID, abilitylv);
        }

        /// <summary>
        /// 基于角色id取出战斗过程中的战斗记录对象
        /// </summary>
        /// <param name="mobSourceID"></param>
        /// <returns></returns>
        private ProcessRecord GetRecordInstance(int mobSourceID)
        {
            // Linear scan that returns the first record whose SourceID matches, or null for an
            // unknown ID or an empty list. Cost grows with the number of registered characters.
            for (int i = 0, m = ProcessRecordList.Count; i < m; i++)
            {
                if (ProcessRecordList[i].SourceID == mobSourceID)
                {
                    return ProcessRecordList[i];
                }
            }
            return null;
        }

        private void RecordHeroDamage(ProcessRecord record, BattleDamage damage)
        {
            // Only negative damage reaches here, so negating gives a positive amount: Damage -350
            // records 350.
            int damageDataToRecord = -damage.Damage;
            // A critical hit updates the critical maxima and then also the overall maximum; a
            // normal hit updates only the overall maximum.
            if (damage.IsCritical)
            {
                this.RecordCriticalDamage(record,
                                          damage.CriticalRatio,
                                          damageDataToRecord);
            }

            // Runs for every hit that passed the sign check in RecordDamage, critical or not.
            this.RecordMaxDamage(record, damageDataToRecord);
        }

        private void RecordCriticalDamage(ProcessRecord record,
                                          float criticalRating, int damage)
        {
            // The highest ratio and the highest critical damage are tracked separately, so they
            // may come from different hits. For example, ratio 2.0 on a 300 hit and ratio 1.5 on a
            // 900 hit leave 2.0 and 900.
            if (record.MaxCriticalRating < criticalRating)
            {
                record.MaxCriticalRating = criticalRating;
            }

            if (record.MaxCriticalDamage < damage)
            {
                record.MaxCriticalDamage = damage;
            }
        }

        private void RecordMaxDamage(ProcessRecord record, int damage)
        {
            // Strict comparison means a tie leaves the stored value unchanged.
            if (record.MaxDamage < damage)
            {
                record.MaxDamage = damage;
            }
        }
        /// <summary>
        /// 残血打飞机，计算技能的使用情况
        /// </summary>
        /// <param name="record"></param>
        /// <param name="abilityID"></param>
        private void RecordAbility(ProcessRecord record, int abilityID, int abilitylv)
        {
            // Set once an entry for abilityID is found, so that a second entry for the same
            // ability is never added.
            bool hasRecord = false;
            //首先在角色能力列表中查找是否对应能力？
            for (int i = 0, m = record.AbilityList.Count; i < m; i++)
            {
                //如果包含对应能力，角色相应该能力的使用次数记录将累加
                if (record.AbilityList[i].AbilityID == abilityID)
                {
                    // Counts the use and raises MaxLevel when abilitylv is higher. Uses at levels
                    // 3, 5 and 4 leave UseTimes 3 and MaxLevel 5.
                    record.AbilityList[i].UseTimes++;
                    if (record.AbilityList[i].MaxLevel < abilitylv)
                    {
                        record.AbilityList[i].MaxLevel = abilitylv;
                    }
                    hasRecord = true;
                    // Stopping at the first match is enough because this method never adds a
                    // second entry for the same ability ID.
                    break;
                }
            }

            //不包含对应能力，生成一个新的使用记录。要用的次数设置为1 
            if (!hasRecord)
            {
                // The first use of an ability starts its entry at one use and at that use's level.
                AbilityRecord newRecord = new AbilityRecord();
                newRecord.AbilityID = abilityID;
                newRecord.UseTimes = 1;
                newRecord.MaxLevel = abilitylv;
                record.AbilityList.Add(newRecord);
            }
        }
    }
}
