/*
 * Collects damage entries (mob, gamer, amount) in one shared list and turns the largest of them
 * into bytes. Callers reach the single instance through GetInstance, add entries with
 * RecordDamage, serialize with GetSerializedData and start over with Clear.
 */
using UnityEngine;
using System.Xml.Serialization;
using Destiny.Game;
using Destiny.Core;
using Destiny.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

internal class BattleVerifyDataRecord
{
    private static BattleVerifyDataRecord _Record;
    private List<BattleVerifyData> DataList = new List<BattleVerifyData>();

    /// <summary>
    /// Creates the shared instance on the first call; later calls return that same object.
    /// </summary>
    public static BattleVerifyDataRecord GetInstance()
    {
        if (_Record == null)
        {
            _Record = new BattleVerifyDataRecord();
        }
        return _Record;
    }

    public void Clear()
    {
        DataList = new List<BattleVerifyData>();
    }

    public void RecordDamage(int mobID, string gamerID, int damage)
    {
        DataList.Add(new BattleVerifyData()
        {
            MobID = mobID,
            GamerID = gamerID,
            Damage = damage
        });
    }

    public byte[] GetSerializedData()
    {
        // Ranks by absolute damage, so -50 comes before 30, and keeps at most the top 100 entries.
        List<BattleVerifyData> SerializedList = DataList.OrderByDescending(a => Math.Abs(a.Damage)).Take(100).ToList();
        return SerializationHelper.Serialize(SerializedList);
    }
}
