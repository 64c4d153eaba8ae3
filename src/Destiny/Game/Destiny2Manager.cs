/*
 * Keeps the per-battle state for three destiny queues whose entries live in
 * BattleCache.ListDestinyDatas: a read cursor per queue in Index, usability and cooldown flags,
 * and the most recently cast ability and stone. Init must run first, because it allocates the
 * arrays and BattleRecordTemp that the other methods use, and Dispose nulls several of them again.
 * A local cast is held in BattleRecordTemp. SaveRecord stores it in single-player mode and
 * SaveSyncRecord sends it in multiplayer mode. LoadRecord, LoadSyncRecord and DoSyncRecord replay
 * such records by finding the caster unit, casting through BattleAbilityHelper, adding energy for
 * the local gamer and showing other players' casts. CreateDictPositionToLevel builds the stone
 * position to level map that GetLevelByPosition reads.
 */
using UnityEngine;
using System.Collections.Generic;
using Destiny.Framework;

/// <summary>
/// 命运石管理类
/// </summary>
namespace Destiny.Game
{
    /// <summary>
    /// 命运管理类
    /// </summary>
    public static class Destiny2Manager
    {
        /// <summary>
        /// 当前技能属性数据 接收额外加成类型
        /// </summary>
        static List<int> listDataAdditionIndex;
        /// <summary>
        /// 当前技能属性数据 额外加成类型
        /// </summary>
        static List<int> listAdditionIndex;
        /// <summary>
        /// 最近一次使用记录记录
        /// </summary>
        public static BattleRecord BattleRecordTemp;
        /// <summary>
        /// 根据character等级解锁的最高石头行数
        /// </summary>
        public static int UnlockRowIndex;

        /// <summary>
        /// 当前使用的命运数据
        /// </summary>
        public static int[] Index;
        /// <summary>
        /// 命运数据读取CD状态
        /// </summary>
        public static bool[] StartCD;
        /// <summary>
        /// 当前命运是否可使用
        /// </summary>
        public static bool[] CanUse;
        /// <summary>
        /// 命运是否可使用
        /// </summary>
        public static bool[] SetCanUse;

        /// <summary>
        /// 是否拖拽出去
        /// </summary>
        public static bool DragOut;
        /// <summary>
        /// 拖拽是否结束
        /// </summary>
        public static bool DragEnd;

        /// <summary>
        /// 是否拖拽技能结束
        /// </summary>
        public static bool CastFinished;

        /// <summary>
        /// 释放技能名称
        /// </summary>
        public static string AbilityName;
        /// <summary>
        /// 释放的石头ID
        /// </summary>
        public static int StoneID;
        /// <summary>
        /// 技能颜色
        /// </summary>
        public static int AbilityColorType;
        /// <summary>
        /// 技能索引
        /// </summary>
        public static int AbilityIndex;
        /// <summary>
        /// 技能描述
        /// </summary>
        public static string AbilityDes;
        /// <summary>
        /// 最近的技能ID
        /// </summary>
        public static int LastAbilityID;
        /// <summary>
        /// 最近的命运ID
        /// </summary>
        public static int LastStoneID;
        /// <summary>
        /// 例如enemy打的命运， 此时最近的技能
        /// </summary>
        public static int LastAbilityIDEnemy;
        /// <summary>
        /// 最近的命运ID 针对enemy
        /// </summary>
        public static int LastStoneIDEnemy;
        /// <summary>
        /// 技能选择的地面落点
        /// </summary>
        public static Vector3 AbilityDestPos;

        /// <summary>
        /// 石头位置对应等级
        /// </summary>
        static Dictionary<int, int> dicPositionToLevel;
        /// <summary>
        /// 最大等级
        /// </summary>
        public static int MaxLevel;
        //当前技能使用数据位置
        public static int CurUseIndex;

        public static bool isShowDestiny;
        /// <summary>
        /// 当前拖拽命运对象位置
        /// </summary>
        public static int CurDragIndex;

        /// <summary>
        /// 加入命名上座神器ID，修正命运显示到正确上面
        /// </summary>
        public static int GodID;
        /// <summary>
        /// 命运随机数
        /// </summary>
        public static System.Random DestinyRandom;
        /// <summary>
        /// 避免石头cd时间，再忽略石头冷却时间后，首命运不能忽略CD时间
        /// </summary>
        public static bool firstNoCD;
        /// <summary>
        /// 主要生物  eg：1 double为 1_1  2 double为 2_1
        /// </summary>
        public static Dictionary<string /* gameID */, MobController> MainUnits;
        /// <summary>
        /// 是否可以触发命运（用于点击触发命运的区域）
        /// </summary>
        public static bool TouchCanCast = false;

        /// <summary>
        /// 初始化
        /// </summary>
		public static void Init()
        {
            // A new generator is created on every Init, so each battle starts its own random
            // sequence.
            DestinyRandom = new System.Random(MathHelper.GetRandomSeed());
            // ArrPara is allocated here because SaveRecord and SaveSyncRecord write ArrPara.Group
            // and read ArrPara.Data without checking ArrPara for null.
            BattleRecordTemp = new BattleRecord();
            BattleRecordTemp.Value = new List<float>();
            BattleRecordTemp.ArrPara = new DestinyRecord();
            listDataAdditionIndex = new List<int>();
            // Valid queue positions are 0 to 2, so -1 means no destiny is being dragged.
            CurDragIndex = -1;
            isShowDestiny = true;

            CastFinished = true;
            // Index, CanUse and StartCD hold one slot per queue. SetCanUse holds four slots, which
            // SetDestinyUse and RecoverDestinyUse address.
            Index = new int[3];
            CanUse = new bool[3];
            SetCanUse = new bool[] { true, true, true, true };
            StartCD = new bool[] { true, true, true };
            // When the battle ignores stone warm-up, firstNoCD is set so that the first destiny is
            // still kept on its cooldown.
            if (BattleCache.GetInstance().BattleInfo.Var.IgnoreStoneWarm)
            {
                firstNoCD = true;
            }
            else
            {
                firstNoCD = false;
            }
            // Each Init replaces the unit map, so units registered in a previous battle are not
            // carried over.
            MainUnits = new Dictionary<string, MobController>();
            TouchCanCast = false;
        }
        /// <summary>
        /// 重置
        /// </summary>
        public static void Reset()
        {
            // This rewinds every cursor to row 0, marks all three queues unusable and re-arms
            // their cooldown start. It needs Init to have allocated the arrays first.
            Index[0] = 0;
            Index[1] = 0;
            Index[2] = 0;
            CanUse[0] = false;
            CanUse[1] = false;
            CanUse[2] = false;
            StartCD[0] = true;
            StartCD[1] = true;
            StartCD[2] = true;
            // Destiny2Control listeners are told to refresh after the state above has been
            // cleared.
            ClientNotifier.GetInstance().Notify<Destiny2Control>(GameLogType.DestinyReset, null);
        }
        /// <summary>
        /// 获取对应的没有冷却的且位置 大于当前位置的命运  例如首命运当前位置是3， 被指定位置2的尖锐获得为1回合冷却
        ///  首命运会跳过位置为1的继续下一个石头
        /// </summary>
        /// <param name="getIndex"></param>
        /// <returns></returns>
        public static DestinyData GetNextDestinyData(int getIndex)
        {
            // The entry under the queue's cursor is returned, and the cursor then moves past it.
            // Example with UnlockRowIndex 2, a list of 5 rows and Index 2 holding a non-null
            // entry: row 2 is returned, the cursor becomes 3, which is above 2, so it wraps to 0.
            DestinyData data = null;
            if (BattleCache.GetInstance().ListDestinyDatas == null || Index == null)
            {
                return null;
            }
            // When the cursor already points past the end of the list, data stays null and the
            // probing loop below takes over.
            if (BattleCache.GetInstance().ListDestinyDatas[getIndex].Count > Index[getIndex])
            {
                data = BattleCache.GetInstance().ListDestinyDatas[getIndex][Index[getIndex]];
            }

            // Empty (null) rows are skipped by advancing the cursor at most three times. If all
            // three probes find null, the method returns null with the cursor moved.
            for (int i = 0; (data == null && i < 3); i++)
            {
                Index[getIndex]++;
                // The cursor wraps to 0 when it passes either the highest unlocked row or the end
                // of the list, so rows above UnlockRowIndex are never handed out.
                if (Index[getIndex] > UnlockRowIndex || Index[getIndex]
                    >= BattleCache.GetInstance().ListDestinyDatas[getIndex].Count)
                {
                    Index[getIndex] = 0;
                }
                data = BattleCache.GetInstance().ListDestinyDatas[getIndex][Index[getIndex]];
            }
            if (data != null)
            {
                // The returned entry is stamped with the queue it was taken from.
                data.Index = getIndex;
                // Advancing once more after a hit makes the next call return the following row
                // rather than the same one.
                Index[getIndex]++;
                if (Index[getIndex] > UnlockRowIndex || Index[getIndex]
                    >= BattleCache.GetInstance().ListDestinyDatas[getIndex].Count)
                {
                    Index[getIndex] = 0;
                }
            }


            return data;
        }
        /// <summary>
        /// 根据指定命运ID增加CD时间
        /// </summary>
        /// <param name="stoneID"></param>
        public static void ChangeDestinyDataByID(int stoneID, int addTurn, StoneEffectType effectType)
        {
            // stoneID 0 matches every stone and StoneEffectType.Unknown matches every effect, so (0,
            // n, Unknown) adds n turns to all stones in all three queues. A negative addTurn shortens
            // cooldowns; no lower bound is applied.
            for (int t = 0; t < 3; t++)//循环3次 三列命运队列
            {
                // The row count is read once per queue. Rows are taken from the shared cache, so
                // the cooldown change is seen by everything that holds these DestinyData objects.
                for (int i = 0, count = BattleCache.GetInstance().ListDestinyDatas[t].Count; i < count; i++)
                {
                    if (BattleCache.GetInstance().ListDestinyDatas[t][i] != null)
                    {
                        DestinyData data = BattleCache.GetInstance().ListDestinyDatas[t][i];
                        // A non-zero stoneID limits the change to entries with that ID, which may
                        // appear in more than one queue. Example: stoneID 12, addTurn 1 and effect
                        // Unknown add one turn to every row whose ID is 12.
                        if (stoneID == 0 || data.ID == stoneID)
                        {
                            if (effectType == StoneEffectType.Unknown || effectType == data.EffectType)
                            {
                                data.CoolDown += addTurn;
                            }


                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取用于显示的命运操作数据
        /// </summary>
        /// <param name="getIndex"></param>
        /// <returns></returns>
        public static DestinyData GetDestinyDataShow(int getIndex)
        {
            // This probes like GetNextDestinyData, moving the cursor past null rows, but it
            // neither stamps the queue nor advances past the row it finds. A following
            // GetNextDestinyData call on an unchanged list therefore returns the same entry it
            // shows.
            DestinyData data = null;
            if (BattleCache.GetInstance().ListDestinyDatas == null || Index == null)
            {
                return null;
            }
            if (BattleCache.GetInstance().ListDestinyDatas[getIndex].Count > Index[getIndex])
            {
                data = BattleCache.GetInstance().ListDestinyDatas[getIndex][Index[getIndex]];
            }
            for (int i = 0; (data == null && i < 3); i++)
            {
                Index[getIndex]++;
                if (Index[getIndex] > UnlockRowIndex || Index[getIndex]
                    >= BattleCache.GetInstance().ListDestinyDatas[getIndex].Count)
                {
                    Index[getIndex] = 0;
                }
                data = BattleCache.GetInstance().ListDestinyDatas[getIndex][Index[getIndex]];
            }
            return data;
        }
        /// <summary>
        /// 创建新的等级字典
        /// </summary>
        /// <param name="petID"></param>
        public static void CreateDictPositionToLevel(int petID)
        {

            //创建新的等级字典需要清掉原来的等级
            if (petID == 0)
            {
                // With petID 0 the previous map and MaxLevel are left as they are.
                return;
            }
            dicPositionToLevel = new Dictionary<int, int>();
            PetSource petInfo = SourceCache<PetSource>.GetSource(petID);
            // The pet's StoneDataList is sorted in place by RequireQuestID, lowest first, which
            // changes the list's order for any later reader.
            petInfo.StoneDataList.Sort(new System.Comparison<PetStoneData>(ComparerRequireLevel)); //主角需要等级排序 从低往高
            // The level counter rises once for each distinct RequireQuestID, so positions that
            // need the same quest share a level. Example: sorted quest IDs 10, 10, 20, 30 at
            // positions 3, 1, 2, 4 give the levels 1, 1, 2 and 3.
            int level = 0;
            int count = petInfo.StoneDataList.Count;
            List<int> listRequireLevel = new List<int>();
            for (int i = 0; i < count; i++)
            {
                if (!listRequireLevel.Contains(petInfo.StoneDataList[i].RequireQuestID))
                {
                    listRequireLevel.Add(petInfo.StoneDataList[i].RequireQuestID);
                    level++;
                }
                // Dictionary.Add throws if two stones share the same Position.
                dicPositionToLevel.Add(petInfo.StoneDataList[i].Position, level);
            }
            // MaxLevel restarts at 0 and is raised by later GetLevelByPosition calls.
            MaxLevel = 0;
        }
        /// <summary>
        /// Returns -1 when a needs a lower quest ID and 1 otherwise, including for equal IDs, so
        /// rows with the same RequireQuestID keep no fixed order.
        /// </summary>
        static int ComparerRequireLevel(PetStoneData a, PetStoneData b)
        {
            if (a.RequireQuestID < b.RequireQuestID)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// 根据位置获取对应等级
        /// </summary>
        /// <param name="position">注意这里位置并不是20个位置来转化等级，而是从1开始连续的等级数</param>
        /// <returns></returns>
        public static int GetLevelByPosition(int position)
        {
            int level = 0;
            // Position 0 maps to level 0 without a lookup.
            if (position == 0)
            {
                return level;
            }
            // The indexer throws for any position that CreateDictPositionToLevel did not add, and
            // it fails if the map was never built or was disposed.
            level = dicPositionToLevel[position];
            // MaxLevel ends up as the highest level queried since the map was last built.
            if (level > MaxLevel)
            {
                MaxLevel = level;
            }
            return level;
        }
        /// <summary>
        /// 命运技能额外叠加能量
        /// </summary>
        /// <param name="data"></param>
        static void SetEnergy(DestinyOperatorData data, string gamerID)
        {
            // Only the local gamer's casts add the stone's GainEnergy to FinalAbilityAddByDestiny.
            // Other players' casts add nothing on this client.
            if (gamerID == LocalCache.Gamer.GamerID)
            {
                BattleCache.GetInstance().FinalAbilityAddByDestiny += data.Data.GainEnergy;
            }
        }
        /// <summary>
        /// 设置对应索引位置命运无法使用
        /// </summary>
        public static void SetDestinyUse(int index, bool canUse)
        {
            // Index may be 0 to 3, the length of SetCanUse. Other values throw.
            SetCanUse[index] = canUse;
        }

        /// <summary>
        /// All four slots are reopened.
        /// </summary>
        public static void RecoverDestinyUse()
        {
            SetCanUse[0] = true;
            SetCanUse[1] = true;
            SetCanUse[2] = true;
            SetCanUse[3] = true;
        }
        /// <summary>
        /// 触发命运
        /// </summary>
        /// <param name="index">命运列</param>
        /// <param name="type">影响目标类型</param>
        /// <param name="stoneID">影响目标ID</param> 
        public static void TriggerDestiny(int index, StoneEffectType type, MobController triggerMob, int stoneID, MobController otherMob = null)
        {
            // With no triggering unit, no trigger fires.
            if (triggerMob == null)
            {
                return;
            }
            // The targets are the trigger unit's friendly categories plus the trigger unit itself
            // and the optional other unit.
            List<BaseController> listControllers = UnitContainer.Instance.GetControllerFromCategorys(triggerMob.listFriendCategory);
            if (listControllers == null)
            {
                listControllers = new List<BaseController>();
            }
            listControllers.Add(triggerMob);
            if (otherMob != null)
            {
                listControllers.Add(otherMob);
            }
            // The count is taken once, after the extra units have been added.
            int count = listControllers.Count;
            for (int i = 0; i < count; ++i)
            {
                if (listControllers[i] == null)
                {
                    continue;
                }
                // Controllers that are not MobController are skipped.
                MobController Mob = listControllers[i] as MobController;
                if (Mob != null)
                {
                    // Each unit gets its own action instance that carries the queue, effect type
                    // and stone ID, and fires STONE_WORK with itself as the only target.
                    BattleActionInstance instance = new BattleActionInstance();
                    instance.CasterUnit = Mob;
                    instance.DestinyInfo = new UseDestinyInfo();
                    instance.DestinyInfo.Index = index;
                    instance.DestinyInfo.EffectType = type;
                    instance.DestinyInfo.StoneID = stoneID;
                    BattleAbilityHelper.TriggerForInstance(Mob, BattleTriggerType.STONE_WORK, instance, new List<MobController>() { Mob });
                }
            }
        }
        /// <summary>
        /// 保存本地使用记录----已经包括保存本地网络记录部分
        /// </summary>
        public static void SaveRecord()
        {
            // Recording here happens only in Normal mode. Multiplayer casts go through
            // SaveSyncRecord instead.
            if (LocalCache.BattleMode == BattleModeEnum.Normal) //只有单机才保存
            {
                // The group is stamped just before recording, so the stored record carries the
                // group current at save time.
                BattleRecordTemp.ArrPara.Group = BattleCache.GetInstance().MyGroup;
                BattleRecordManager.Instance.Record(BattleRecordTemp.GamerID, BattleRecordType.Destiny, BattleRecordTemp.Value, BattleRecordTemp.ArrPara);
                //计算自己的能量加成
                SetEnergy(BattleRecordTemp.ArrPara.Data, LocalCache.Gamer.GamerID);
                //显示自己使用的命运
                ShowUseDestinyInfo(BattleRecordTemp.ArrPara.Data, LocalCache.Gamer.GamerID);
            }

        }
        /// <summary>
        /// 播放记录
        /// </summary>
        public static void LoadRecord(string gameID)
        {
            // A null record list leaves all state untouched.
            List<BattleRecord> listDestiny = BattleRecordManager.Instance.GetRecordData(BattleRecordType.Destiny);
            if (listDestiny == null)
            {
                return;
            }
            for (int i = 0; i < listDestiny.Count; i++)
            {
                BattleRecord record = listDestiny[i];
                if (record != null)
                {
                    // The gameID argument is overwritten with each record's GamerID, so energy and
                    // display below follow the record's owner.
                    gameID = record.GamerID;
                    FacadeCategoryEnum category = record.ArrPara.Category;
                    DestinyOperatorData data = record.ArrPara.Data;
                    int level = record.ArrPara.Level;
                    Vector3 vec = record.ArrPara.Vec;
                    int group = record.ArrPara.Group;
                    string systemUniqueTag = record.ArrPara.SystemUniqueTag;
                    AbilitySource source = SourceCache<AbilitySource>.GetSource(data.AbilityID);
                    // Marks the cast queue unusable before the caster is found, even if the record
                    // is later skipped.
                    CanUse[data.Index] = false;
                    AbilityDes = string.Empty;
                    AbilityName = string.Empty;
                    MobController mob = null;
                    if (source.SelectOperator == SelectOperatorEnum.DragLine)
                    {
                        if (UnitContainer.Instance.DictUseDestiny.ContainsKey(gameID + "_" + data.Index))
                        {
                            mob = UnitContainer.Instance.DictUseDestiny[gameID + "_" + data.Index];
                            mob.transform.position = vec;
                        }

                    }
                    // DragLine abilities reuse the unit stored in DictUseDestiny under the key
                    // GamerID_queue, for example g1_2, and move it to the recorded point. Other
                    // abilities use the gamer's destiny unit, looked up first among the player
                    // units and then among the enemy units.
                    if (source.SelectOperator == SelectOperatorEnum.DragLine)
                    {
                        if (UnitContainer.Instance.DictUseDestiny.ContainsKey(record.GamerID + "_" + data.Index))
                        {
                            mob = UnitContainer.Instance.DictUseDestiny[record.GamerID + "_" + data.Index];
                            mob.transform.position = vec;
                        }
                    }
                    else if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(record.GamerID))
                    {
                        mob = UnitContainer.Instance.DictDestinyUnit[record.GamerID];
                    }
                    else if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(record.GamerID))
                    {
                        mob = UnitContainer.Instance.DictEnemyDestinyUnit[record.GamerID];
                    }
                    else
                    {
                        // A record with no matching unit is skipped; later records in the list
                        // are still played.
                        continue;
                    }

                    // localClient is false exactly when the record belongs to the local gamer, and
                    // it is passed on in that form.
                    bool localClient = true;
                    if (record.GamerID == LocalCache.Gamer.GamerID)
                    {
                        localClient = false;
                    }
                    // The false argument plays the record as stored and not as a freshly received
                    // message.
                    BattleAbilityHelper.CastDestinyAbilityByOther(mob, data.AbilityID, level, data.ColorType, vec, localClient, record.GamerID, data.Index, data.SoundID, systemUniqueTag, data.EffectType, false, data.ID);
                    DestinyHelper.PlaySound(data);
                    // The last ability and stone IDs are overwritten by every replayed record,
                    // whichever player owns it.
                    LastAbilityID = data.AbilityID;
                    LastStoneID = data.ID;
                    SetEnergy(record.ArrPara.Data, gameID);
                    //显示自己使用的命运
                    ShowUseDestinyInfo(record.ArrPara.Data, gameID);
                }
            }
        }
        /// <summary>
        /// 保存同步记录到本地
        /// </summary>
        public static void SaveSyncRecord()
        {
            // Sync records are sent only in Multiple mode.
            if (LocalCache.BattleMode == BattleModeEnum.Multiple)
            {
                // A record whose AbilityID is 0 is not sent.
                if (BattleRecordTemp.ArrPara.Data.AbilityID == 0)
                {
                    return;
                }
                BattleRecordTemp.ArrPara.Group = BattleCache.GetInstance().MyGroup;
                // The record is queued first, and CheckAndSendRecord then decides whether to send
                // the queue.
                BattleSyncManager.AddRecord(BattleRecordType.Destiny, BattleRecordTemp.ArrPara);
                BattleSyncManager.CheckAndSendRecord();
            }
        }
        /// <summary>
        /// 播放同步记录
        /// </summary>
        public static void LoadSyncRecord(string gameID)
        {
            if (LocalCache.BattleMode != BattleModeEnum.Multiple)
            {
                return;
            }
            List<BattleRecord> listDestiny = BattleSyncManager.GetRecord(BattleRecordType.Destiny);
            for (int i = 0; i < listDestiny.Count; i++)
            {
                BattleRecord record = listDestiny[i];
                // Passing false makes each record also play its sound, add energy and show its
                // use.
                DoSyncRecord(record, false);
            }
        }
        /// <summary>
        /// 处理同步记录
        /// </summary>
        /// <param name="record"></param>
        /// <param name="getMsg"></param>
        public static void DoSyncRecord(BattleRecord record, bool getMsg)
        {
            // A null record is ignored.
            if (record != null)
            {
                BattleSyncManager.LogD(GameControl.Instance.CoreExecutor.GetTurn(true), "_receiveMsg_", UnityHelper.EnumToString<BattleRecordType>(record.Type));
                FacadeCategoryEnum category = record.ArrPara.Category;
                DestinyOperatorData data = record.ArrPara.Data;
                int level = record.ArrPara.Level;
                Vector3 vec = record.ArrPara.Vec;
                int group = record.ArrPara.Group;
                string systemUniqueTag = record.ArrPara.SystemUniqueTag;
                AbilitySource source = SourceCache<AbilitySource>.GetSource(data.AbilityID);
                AbilityDes = string.Empty;
                AbilityName = string.Empty;
                MobController mob = null;
                // The caster is resolved as in LoadRecord, except that a gamer with no matching
                // unit ends the method.
                if (source.SelectOperator == SelectOperatorEnum.DragLine)
                {
                    if (UnitContainer.Instance.DictUseDestiny.ContainsKey(record.GamerID + "_" + data.Index))
                    {
                        mob = UnitContainer.Instance.DictUseDestiny[record.GamerID + "_" + data.Index];
                        mob.transform.position = vec;
                    }
                }
                else if (UnitContainer.Instance.DictDestinyUnit.ContainsKey(record.GamerID))
                {
                    mob = UnitContainer.Instance.DictDestinyUnit[record.GamerID];
                }
                else if (UnitContainer.Instance.DictEnemyDestinyUnit.ContainsKey(record.GamerID))
                {
                    mob = UnitContainer.Instance.DictEnemyDestinyUnit[record.GamerID];
                }
                else
                {
                    return;
                }

                bool localClient = true;
                if (record.GamerID == LocalCache.Gamer.GamerID)
                {
                    localClient = false;
                }
                BattleAbilityHelper.CastDestinyAbilityByOther(mob, data.AbilityID, level, data.ColorType, vec, localClient, record.GamerID, data.Index, data.SoundID, systemUniqueTag, data.EffectType, getMsg, data.ID);
                // Only the local gamer's own record locks its queue and updates the last ability
                // and stone IDs.
                if (!localClient)
                {
                    CanUse[data.Index] = false;
                    LastAbilityID = data.AbilityID;
                    LastStoneID = data.ID;
                }
                // For a record that has just arrived as a message, the sound, energy and display
                // are skipped. LoadSyncRecord passes false, so they happen when records are
                // loaded.
                if (!getMsg)
                {
                    DestinyHelper.PlaySound(data);
                    SetEnergy(record.ArrPara.Data, record.GamerID);
                    //显示使用的命运
                    ShowUseDestinyInfo(record.ArrPara.Data, record.GamerID);
                }

            }

        }

        /// <summary>
        /// 显示使用的命运  对方使用显示
        /// </summary>
        /// <param name="data"></param>
        public static void ShowUseDestinyInfo(DestinyOperatorData data, string gameID)
        {
            // Casts by the local gamer are not announced.
            if (LocalCache.Gamer.GamerID == gameID)
            {
                //自己触发的不显示
                return;
            }
            StoneSource source = data.Data;
            DestinyUseInfo info = new DestinyUseInfo();
            info.DestinyName = source.Name;
            info.Icon = source.Icon;
            info.ColorType = data.ColorType;
            info.IsSpecial = data.isSpecial;
            info.Index = data.Index;

            BattleGroupInfo groupInfo = BattleCache.GetInstance().BattleInfo.GetBattleGroupInfo(gameID);
            // IsBlue becomes 1 only when the caster's group differs from MyGroup. Same-group or
            // unknown-group casters stay 0.
            int IsBlue = 0;
            if (groupInfo != null)
            {
                // Without a created local gamer, a localized text replaces the controller's name.
                if (LocalCache.Gamer == null || !LocalCache.Gamer.HasCreated)
                {
                    info.ControllerName = TextLocation.GetText("T0003");
                }
                else
                {
                    info.ControllerName = groupInfo.ControllerName;
                }
                //判断是否己方
                if (groupInfo.Group != BattleCache.GetInstance().MyGroup)
                {
                    IsBlue = 1;
                }
            }
            GameControl.Instance.DestinyUseUI.UseDestiny(info, IsBlue);

        }

        /// <summary>
        /// 注入石头 宠物默认
        /// </summary>
        /// <param name="pet"></param>
        public static void CreateStoneForLayman(BattlePetInfo pet)
        {
            // Any stones the pet had are replaced by three fixed stones at positions 1 to 3.
            pet.StoneList.Clear();
            pet.StoneList.Add(new PetStone { Position = 1, StoneID = 146, });
            pet.StoneList.Add(new PetStone { Position = 2, StoneID = 165, });
            pet.StoneList.Add(new PetStone { Position = 3, StoneID = 4, });
        }
        /// <summary>
        /// 释放
        /// </summary>
        public static void Dispose()
        {
            // Index, CanUse, StartCD and SetCanUse survive Dispose, but BattleRecordTemp,
            // MainUnits and the level map become null, so Init must run before the next battle.
            if (listDataAdditionIndex != null)
            {
                listDataAdditionIndex.Clear();
                listDataAdditionIndex = null;
            }
            if (listAdditionIndex != null)
            {
                listAdditionIndex.Clear();
                listAdditionIndex = null;
            }
            if (BattleRecordTemp != null)
            {
                BattleRecordTemp = null;
            }
            if (dicPositionToLevel != null)
            {
                dicPositionToLevel.Clear();
                dicPositionToLevel = null;
            }
            if (MainUnits != null)
            {
                MainUnits.Clear();
                MainUnits = null;
            }

        }

    }
}
