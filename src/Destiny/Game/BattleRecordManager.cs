/*
 * Keeps a per-battle recording of values, grouped by record type, in a lazily created singleton;
 * each entry spans the turns from StartTurn to EndTurn for one gamer ID. Record appends entries,
 * or stretches the last one when identical input repeats on consecutive turns. GetRecord,
 * GetRecordData and SetTurnToEndTurn read the entries back against the core executor's current
 * turn. In PVP battles a new entry can trigger SendRequest, which ships all records and empties
 * the dictionary; Execute reopens sending only after 300 turns. Replay regroups the records by
 * gamer into LocalCache and reloads the battle scene, where init regroups them by type.
 */
using System;
using System.Collections.Generic;
using Destiny.Framework;
using Destiny.Core;
using System.Linq;

namespace Destiny.Game
{
    /// <summary>
    /// 录像管理类
    /// </summary>
    public class BattleRecordManager : IExecutable
    {
        private static BattleRecordManager instance = null;
        /// <summary>
        /// Records for each type in insertion order; Record only ever compares new input against
        /// the last entry of a type's list.
        /// </summary>
        private Dictionary<BattleRecordType, List<BattleRecord>> dicBattleRecord = new Dictionary<BattleRecordType, List<BattleRecord>>();
        /// <summary>
        /// Cursor used by SetTurnToEndTurn; it advances regardless of which record type is asked
        /// for.
        /// </summary>
        private int currentDialogueIndex = 0;

        /// <summary>
        /// Filled by RecordSeed; SetSeed does not write to it.
        /// </summary>
        public int seed = 0;

        private BattleRecordManager() { }

        public static BattleRecordManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BattleRecordManager();
                }
                return instance;
            }
        }

        public void RecordSeed()
        {
            seed = MathHelper.GetSeed();
        }

        /// <summary>
        /// 设置随机种子
        /// </summary>
        public void SetSeed(int nSeed)
        {
            MathHelper.SetSeed(nSeed);
        }

        public void init()
        {
            currentDialogueIndex = 0;
            dicBattleRecord.Clear();

            // Rebuilds from LocalCache.BattleRecordList, which Replay fills from GetRecordList
            // keyed by gamer ID. Each record is stamped with its key as GamerID and regrouped
            // under its Type, keeping the per-gamer order within each type.
            if (LocalCache.BattleRecordList != null)
            {
                var temp = LocalCache.BattleRecordList;
                List<string> list = new List<string>(temp.Keys);
                for (int j = 0; j < list.Count; j++)
                {
                    List<BattleRecord> gamerRecordList = temp[list[j]];
                    if(gamerRecordList!=null)
                    {
                        int l = gamerRecordList.Count;
                        for (int i = 0; i < l; i++)
                        {
                            gamerRecordList[i].GamerID = list[j];
                            dicBattleRecord.Add(gamerRecordList[i].Type, gamerRecordList[i], false);
                        }
                    }
                }
            }
        }

        public void Record(string gamerID, BattleRecordType type, List<float> pParas, DestinyRecord pParas2 = null)
        {
            List<float> paras = new List<float>();
            if (pParas != null)
            {
                // The values are copied into a new list, so later edits to pParas by the caller do
                // not change the stored record.
                pParas.ForEach(a => { paras.Add(a); });
            }
            // paras2 is always a fresh DestinyRecord; when pParas2 is null, it keeps its defaults
            // and is compared below as such.
            DestinyRecord paras2 = new DestinyRecord();
            if (pParas2 != null)
            {
                paras2.Category = pParas2.Category;
                paras2.Data = pParas2.Data.Copy();
                paras2.Level = pParas2.Level;
                paras2.Vector3X = pParas2.Vector3X;
                paras2.Vector3Y = pParas2.Vector3Y;
                paras2.Vector3Z = pParas2.Vector3Z;
                paras2.Group = pParas2.Group;
                paras2.SystemUniqueTag = pParas2.SystemUniqueTag;
            }

            if(dicBattleRecord==null)
            {
                dicBattleRecord = new Dictionary<BattleRecordType, List<BattleRecord>>();
            }
            if (!dicBattleRecord.ContainsKey(type))
            {
                dicBattleRecord.Add(type, new List<BattleRecord>());
            }

            List<BattleRecord> listA = dicBattleRecord[type];
            if(listA==null)
            {
                listA = new List<BattleRecord>();
            }
            int lA = listA.Count-1;
            bool addedA = false;
            if (lA <0)
            {
                addedA = true;
            }
            else
            {
                int currentTurn = GameControl.Instance.CoreExecutor.GetTurn(true);
                // Merging is considered only if the last record of this type ended on the current
                // or the previous turn; a gap of two or more turns always starts a new record. A
                // last EndTurn of 41 is eligible at turn 42 but not at turn 43.
                if (listA[lA].EndTurn == currentTurn - 1 || listA[lA].EndTurn == currentTurn)
                {
                    bool same = true;
                    int l2 = listA[lA].Value.Count;
                    // A new record is forced by any difference in gamer, value count, a single
                    // value, or the DestinyRecord's Category, Level, Vec, Data.AbilityID or
                    // Data.ID; Group and SystemUniqueTag are not compared.
                    if (listA[lA].GamerID != gamerID)
                    {
                        addedA = true;
                        same = false;
                    }
                    else if (l2 != paras.Count)//值的个数不相同
                    {
                        addedA = true;
                        same = false;
                    }
                    else
                    {
                        #region 值是否相同
                        for (int i = 0; i < l2; i++)
                        {
                            if (listA[lA].Value[i] != paras[i])
                            {
                                addedA = true;
                                same = false;
                                break;
                            }
                        }
                        if (same)
                        {
                            #region BattleRecord是否相同
                            if (listA[lA].ArrPara.Category != paras2.Category)
                            {
                                addedA = true;
                                same = false;
                            }
                            else if (listA[lA].ArrPara.Level != paras2.Level)
                            {
                                addedA = true;
                                same = false;
                            }
                            else if (listA[lA].ArrPara.Vec != paras2.Vec)
                            {
                                addedA = true;
                                same = false;
                            }
                            else if (listA[lA].ArrPara.Data.AbilityID != paras2.Data.AbilityID)
                            {
                                addedA = true;
                                same = false;
                            }
                            else if (listA[lA].ArrPara.Data.ID != paras2.Data.ID)
                            {
                                addedA = true;
                                same = false;
                            }
                            #endregion
                        }
                        #endregion
                    }
                    if (same)
                    {
                        addedA = false;
                        // Identical input extends the existing span, so a value repeated on turns
                        // 40 to 45 ends up as one record with StartTurn 40 and EndTurn 45.
                        listA[lA].EndTurn = currentTurn;
                    }
                }
                else
                {
                    addedA = true;
                }
            }

            if (addedA)
            {
                // Sending happens before the new record is added, so the record being created
                // stays in the dictionary for the next batch.
                if (canSend)
                {
                    SendRequest();
                }

                int turn = GameControl.Instance.CoreExecutor.GetTurn(true);
                BattleRecord b = new BattleRecord();
                b.Type = type;
                b.StartTurn = turn;
                b.EndTurn = turn;
                b.Value = paras;
                b.ArrPara = paras2;
                b.GamerID = gamerID;
                // Checked again because SendRequest can clear the dictionary, which removes the
                // list created earlier.
                if (!dicBattleRecord.ContainsKey(type))
                {
                    dicBattleRecord.Add(type, new List<BattleRecord>());
                }

                List<BattleRecord> list = dicBattleRecord[type];
                list.Add(b);
            }
        }

        public void EndRecord(string gamerID, BattleRecordType type)
        {
            if (!dicBattleRecord.ContainsKey(type))
            {
                return ;
            }
            var list = dicBattleRecord[type];
            int lastIndex = list.Count - 1;
            int currentTurn = GameControl.Instance.CoreExecutor.GetTurn(true);
            // Only the latest record of the type is stamped with the current turn.
            list[lastIndex].EndTurn = currentTurn;
        }

        public List<float> GetRecord(string gamerID, BattleRecordType type)
        {
            if (!dicBattleRecord.ContainsKey(type))
            {
                return null;
            }
            int turn = GameControl.Instance.CoreExecutor.GetTurn(true);
            var list = dicBattleRecord[type];
            int l = list.Count;
            for (int i = 0; i < l; i++)
            {
                // Returns the first record, in list order, whose span covers the current turn for
                // this gamer; the stored list itself is returned, not a copy.
                if (list[i].StartTurn <= turn && list[i].EndTurn >= turn && list[i].GamerID == gamerID)
                {
                    return list[i].Value;
                }
            }
            return null;
        }

        public List<BattleRecord> GetRecordData(BattleRecordType type, string gamerID = null)
        {
            if (!dicBattleRecord.ContainsKey(type))
            {
                return null;
            }
            int turn = GameControl.Instance.CoreExecutor.GetTurn(true);
            List<BattleRecord> list = dicBattleRecord[type];
            // Unlike GetRecord, this returns every covering record, and a null gamerID matches
            // every gamer.
            return list.Where(a => a.StartTurn <= turn && a.EndTurn >= turn && (gamerID == null || a.GamerID == gamerID)).ToList();
        }

        public bool SetTurnToEndTurn(string gamerID, BattleRecordType type)
        {
            if (!dicBattleRecord.ContainsKey(type))
            {
                return false;
            }
            List<BattleRecord> list = dicBattleRecord[type];
            int l = list.Count;
            // currentDialogueIndex advances on every call, of any type, and only init and Destroy
            // reset it; past the end of this type's records there is no turn to jump to.
            if (currentDialogueIndex >= l)
            {
                return false;
            }
            // Each successful call moves the core executor's turn to the EndTurn of the next
            // record in this type's list.
            GameControl.Instance.CoreExecutor.SetTurn(list[currentDialogueIndex].EndTurn);
            currentDialogueIndex++;
            return true;
        }

        public List<BattleRecord> GetGamerRecordList(string gamerID)
        {
            List<BattleRecord> gamerList = new List<BattleRecord>();
            // Gathers every record of every type into a new list and leaves the dictionary intact.
            foreach (var k in dicBattleRecord)
            {
                gamerList.AddRange(dicBattleRecord[k.Key]);
            }
            return gamerList;
        }
        private List<BattleRecord> GetCurrentGamerRecordList(string gamerID)
        {
            List<BattleRecord> gamerList = new List<BattleRecord>();
            foreach (var k in dicBattleRecord)
            {
                gamerList.AddRange(dicBattleRecord[k.Key]);
            }

            // Clearing here removes each sent batch locally, so the next SendRequest carries only
            // records made after this one.
            dicBattleRecord.Clear();

            return gamerList;
        }

        public Dictionary<string, List<BattleRecord>> GetRecordList()
        {
            Dictionary<string, List<BattleRecord>> reList = new Dictionary<string, List<BattleRecord>>();
            foreach (var k in dicBattleRecord)
            {
                int l = k.Value.Count;
                for (int i = 0; i < l; i++)
                {
                    // Regroups the records by GamerID, the inverse of the grouping that init
                    // performs.
                    reList.Add(k.Value[i].GamerID, k.Value[i], false);
                }
            }
            return reList;
        }

        public void Destroy()
        {
            currentDialogueIndex = 0;
            dicBattleRecord.Clear();
            dicBattleRecord = null;
            // Nulling the instance makes the next Instance access build a fresh manager; if this
            // instance is still used, Record rebuilds the nulled dictionary.
            instance = null;
        }

        /// <summary>
        /// Builds a record covering only the current turn, without storing it or setting its
        /// GamerID.
        /// </summary>
        public BattleRecord PackageRecord(BattleRecordType type, List<float> paras)
        {
            int turn = GameControl.Instance.CoreExecutor.GetTurn(true);
            BattleRecord b = new BattleRecord();
            b.StartTurn = turn;
            b.EndTurn = turn;
            b.Type = type;
            b.Value = paras;
            return b;
        }

        public void Replay()
        {
            // The scene to return to is remembered only on the first replay; later replays keep
            // the earlier value.
            if (string.IsNullOrEmpty(BattleCache.GetInstance().ReplayPreScene))
            {
                BattleCache.GetInstance().ReplayPreScene = LoadManager.LastScene;
            }

            LocalCache.BattleMode = BattleModeEnum.Record;
            LocalCache.BattleRecordList = GetRecordList();
            LoadManager.LoadScene(SceneType.Battle, WindowType.None);
        }

        public void SendRequest()
        {
            // Only PVP battles send; otherwise the records are kept and canSend is left unchanged.
            if (!BattleCache.GetInstance().IsPVPData)
            {
                return;
            }

            List<BattleRecord> list = GetCurrentGamerRecordList(LocalCache.Gamer.GamerID);
            if (list.Count == 0)
            {
                return;
            }

            List<string> packets = new List<string>()
            {
                LocalCache.Gamer.GamerID.ToString(),
                BattleCache.GetInstance().BattleInfo.UniqueID.ToString()
            };

            List<byte[]> contents = new List<byte[]>()
            {
                SerializationHelper.Serialize<object>(LocalCache.Gamer.Passport),
                SerializationHelper.Serialize(list),
            };

            ClientHelper.SendRequestData(513, packets, contents);
            // After a send, canSend stays false and waitTurn marks this turn until Execute finds
            // that 300 turns have passed.
            canSend = false;

            int turn = GameControl.Instance.CoreExecutor.GetTurn(true);
            waitTurn = turn;
        }

        int waitTurn = 0;
        /// <summary>
        /// Starts as false with a waitTurn of 0, so the first send is possible only once Execute
        /// sees turn 300 or later.
        /// </summary>
        bool canSend = false;

        private bool pausing;
        #region 执行器模块


        /// <summary>
        /// 游戏暂停时是否暂停
        /// </summary>
        public bool IsPauseWhenGamePause
        {
            get { return pausing; }
            set { this.pausing = value; }
        }

        /// <summary>
        /// 暂停
        /// </summary>
        public void Pause()
        {
        }

        /// <summary>
        /// 每个逻辑帧执行，间隔足够帧数后允许再次发送录像
        /// </summary>
        public void Execute(int turn)
        {
            if(!canSend)
            {
                int currentTurn = GameControl.Instance.CoreExecutor.GetTurn(true);
                // Uses the core executor's turn rather than the turn argument; a send at turn 420
                // reopens sending at turn 720.
                if (currentTurn - waitTurn >= 300)
                {
                    waitTurn = currentTurn;
                    canSend = true;
                }
            }
        }

        public void TimeScale(float t)
        {
        }
        #endregion
    }
}
