/*
 * Batches the local player's battle operations for sending and keeps the operations received from
 * other gamers, each tagged with a start and end turn. AddRecord fills a pending list and skips
 * any record that equals one already pending in type, values and turn span. CheckAndSendRecord
 * hands the whole batch to GameControl and then empties it. Received records arrive through
 * AddRecored, get the sender's gamer ID, and are appended to a sync list. GetRecord(type) reads
 * that list back, keeping only records whose turn span covers the current turn.
 */
using Destiny.Framework;
using Destiny.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleSyncManager
{
    /// <summary>
    /// Interval is this base value times the lag rate: a lag rate of 3 gives 60; Init does not
    /// reset Interval.
    /// </summary>
    const int BaseInterval = 20;
    public static int Interval = BaseInterval;
    public static void Init()
    {
        _SyncRecordList.Clear();
        _RecordList.Clear();
        LastReceiveOperateTurn = -1;
    }
    public static void SetSyncCheckLagRate(int lagRate)
    {
        Interval = BaseInterval * lagRate;
    }

    /// <summary>
    /// Received records from all gamers; appended without duplicate checks and emptied only by
    /// Init.
    /// </summary>
    static List<BattleRecord> _SyncRecordList = new List<BattleRecord>();
    /// <summary>
    /// Outgoing records waiting for the next CheckAndSendRecord; duplicates within one batch are
    /// dropped on insert.
    /// </summary>
    static List<BattleRecord> _RecordList = new List<BattleRecord>();

    public static void CheckAndSendRecord()
    {
        if (_RecordList.Count > 0)
        {
            GameControl.Instance.SendOperation(_RecordList);
        }
        // The clear runs whether or not anything was sent, so the pending list is always empty
        // when the method returns.
        _RecordList.Clear();
    }

    public static int LastReceiveOperateTurn = -1;

    public static void AddRecord(List<BattleRecord> recordList)
    {
        for (int i = 0; i < recordList.Count; i++)
        {
            BattleRecord record = recordList[i];
            // A record is dropped only when an already pending one matches on all four parts; the
            // first occurrence keeps its place in the list.
            if (!_RecordList.Has(a => a.Type == record.Type && IsSame(a.Value, record.Value) && a.StartTurn == record.StartTurn && a.EndTurn == record.EndTurn))
            {
                _RecordList.Add(record);
            }
        }
    }
    public static void AddRecord(BattleRecordType type, DestinyRecord paras2)
    {
        // A record built here covers a single turn, so StartTurn and EndTurn both take the core
        // executor's current turn.
        int turn = GameControl.Instance.CoreExecutor.GetTurn(true);

        if (!_RecordList.Has(a => a.Type == type && IsSame(a.ArrPara, paras2) && a.StartTurn == turn && a.EndTurn == turn))
        {
            _RecordList.Add(new BattleRecord { ArrPara = paras2, EndTurn = turn, StartTurn = turn, Type = type });
        }
    }
    /// <summary>
    /// Only Category, Level, Vec, Data.AbilityID and Data.ID take part; other fields may differ and
    /// still count as the same. Both records and their Data are dereferenced without checks.
    /// </summary>
    static bool IsSame(DestinyRecord a, DestinyRecord b)
    {
        if (a.Category != b.Category)
        {
            return false;
        }
        if (a.Level != b.Level)
        {
            return false;
        }
        if (a.Vec != b.Vec)
        {
            return false;
        }
        if (a.Data.AbilityID != b.Data.AbilityID)
        {
            return false;
        }
        if (a.Data.ID != b.Data.ID)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Lists of different lengths differ at once; otherwise values are compared by exact float
    /// equality in order, so [1, 2] and [2, 1] differ.
    /// </summary>
    static bool IsSame(List<float> a, List<float> b)
    {
        if (a.Count != b.Count)
        {
            return false;
        }
        for (int i = 0; i < a.Count; i++)
        {
            if (a[i] != b[i])
            {
                return false;
            }
        }
        return true;
    }
    public static void AddRecored(string gamerID, List<BattleRecord> list)
    {
        BattleInfo battleInfo = BattleCache.GetInstance().BattleInfo;
        var faceCategory = FacadeCategoryEnum.Hero;
        int myGroup = 1;
        for (int i = 0; i < battleInfo.GroupList.Count; i++)
        {
            BattleGroupInfo gamerInfo = battleInfo.GroupList[i];
            if (gamerInfo.GamerID == LocalCache.Gamer.GamerID)
            {
                myGroup = gamerInfo.Group;
                break;
            }
        }
        for (int i = 0; i < battleInfo.GroupList.Count; i++)
        {
            BattleGroupInfo gamerInfo = battleInfo.GroupList[i];
            if (gamerInfo.GamerID == gamerID)
            {
                if (gamerInfo.Group == myGroup)
                {
                    if (gamerID == LocalCache.Gamer.GamerID)
                    {
                        faceCategory = FacadeCategoryEnum.Hero;
                    }
                    else
                    {
                        faceCategory = FacadeCategoryEnum.Neutral;
                    }
                }
                else
                {
                    faceCategory = FacadeCategoryEnum.Enemy;
                }
                break;
            }
        }

        // The caller's record objects are changed in place to carry the sender's ID before they
        // are stored.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].GamerID = gamerID;
        }

        _SyncRecordList.AddRange(list);
    }

    public static List<float> GetRecord(FacadeCategoryEnum facade, BattleRecordType type)
    {
        return null;
    }

    public static List<BattleRecord> GetRecord(BattleRecordType type)
    {
        int turn = GameControl.Instance.CoreExecutor.GetTurn(true);
        // The single & operators give the same result as && here; a record with StartTurn 5 and
        // EndTurn 7 matches at turns 5, 6 and 7, and each call returns a new list.
        var target = _SyncRecordList.Where(a => a.Type == type & (a.StartTurn <= turn & a.EndTurn >= turn));
        return target.ToList();
    }
    public static void LogD(bool showOnConsole, bool showStack, params object[] objs)
    {
    }
    public static void LogD(params object[] objs)
    {
    }
    public static void Log(string str, bool showOnConsole = false, bool showStack = true)
    {
    }
}
