/*
 * Lays out and spawns monster waves for story battles, and separately checks elapsed battle time
 * against the server. BattleWaveManager.Init resets to wave 1 and computes X slots per wave and
 * row only when a StoryID is set. CreateWave then uses those slots for the current wave's entries
 * and advances the wave. CheatPreventManager keeps the battle start times for CheckBattleTime and
 * provides reversible transforms for doubles and ints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Destiny;
using Destiny.Framework;
namespace Destiny.Game
{
    public class BattleWaveManager
    {
        static int curWave;
        static List<MonsterSpawn> listMonsterSpawn;
        /// <summary>
        /// Per wave, the total unit count in each of the three rows, indexed by the mob source's
        /// Row.
        /// </summary>
        static Dictionary<int, int[]> colAmount;
        /// <summary>
        /// Per wave and row, the X positions handed out in order by CreateWave.
        /// </summary>
        static Dictionary<int, List<float>[]> colSpace;
        public static void Init(List<MonsterSpawn> list)
        {
            curWave = 1;
            colAmount = new Dictionary<int, int[]>();
            colSpace = new Dictionary<int, List<float>[]>();
            // With StoryID 0 the spawn list from the previous Init is kept and no slots are
            // computed, yet CreateWave still reads both.
            if (BattleCache.GetInstance().StoryID != 0)
            {
                listMonsterSpawn = list;
                InitPos();
            }            
        }
        private static void InitPos()
        {
            int count = listMonsterSpawn.Count;
            for (int i = 0; i < count; i++)
            {
                MonsterSpawn ms = listMonsterSpawn[i];
                MobSource mobSource = SourceCache<MobSource>.GetSource(ms.MobID);
                
                if (!colAmount.ContainsKey(ms.Wave))
                {
                    colAmount.Add(ms.Wave, new int[3]);
                }
                // Row must convert to 0, 1 or 2 to index the three counts; an entry's Amount adds
                // that many units to its row.
                colAmount[ms.Wave][(int)mobSource.Row] += ms.Amount;
            }
            foreach (var value in colAmount)
            {
                colSpace.Add(value.Key, new List<float>[3]);
                for (int i = 0; i < 3; i++)
                {
                    // The row spans from FormationLeftStart to its negation, split into count + 1
                    // gaps. With FormationLeftStart -6 and 2 units, space is 12 / 3 = 4 and the
                    // slots are -2 and 2; an empty row gets an empty list.
                    float space = -BattleCache.GetInstance().FormationLeftStart * 2 / (value.Value[i] + 1);
                    colSpace[value.Key][i] = new List<float>();
                    count = value.Value[i];
                    for (int j = 0; j < count; j++)
                    {
                        float posX = BattleCache.GetInstance().FormationLeftStart + (j + 1) * space;
                        colSpace[value.Key][i].Add(posX);
                    }
                }
            }

            // When row 1's count equals either neighbour's, row 1's outer slots are pushed out;
            // otherwise, if rows 0 and 2 match, row 0's are. A single-unit row has one slot that
            // takes both shifts, a net 0.2 to the right.
            float leftShift = 1;//默认的左移距离
            float rightShift = 1.2f;//默认右移的距离
            foreach (var value in colAmount)
            {
                //同Camp，同Level，2人或3人无法出现数量规则错误的情况
                if (value.Value[2] == value.Value[1] || value.Value[1] == value.Value[0])
                {
                    if (colSpace[value.Key][1].Count > 0)
                    {
                        int last = colSpace[value.Key][1].Count - 1;
                        colSpace[value.Key][1][0] -= leftShift;
                        colSpace[value.Key][1][last] += rightShift;
                    }
                }
                else
                    if (value.Value[2] == value.Value[0])
                    {
                        if (colSpace[value.Key][0].Count > 0)
                        {
                            int last = colSpace[value.Key][0].Count - 1;
                            colSpace[value.Key][0][0] -= leftShift;
                            colSpace[value.Key][0][last] += rightShift;
                        }
                    }
            }
            
        }

        public static void CreateWave(Vector3 startPos, AIEnum ai)
        {
            // Slots are consumed per row in spawn-list order; there are exactly enough because
            // InitPos summed the same Amount values.
            int[] curIndex = new int[3];
            int spawnCount = listMonsterSpawn.Count;
            for (int i = 0; i < spawnCount; i++)
            {
                MonsterSpawn ms = listMonsterSpawn[i];
                if (ms.Wave == curWave)
                {
                    BattleUnitData data = new BattleUnitData();
                    MobSource mobSource = SourceCache<MobSource>.GetSource(ms.MobID);
                    
                    data.id = System.Guid.NewGuid().ToString();
                    data.EliteType = ms.EliteType;
                    data.MobID = ms.MobID;
                    // The tag is built from the wave and the entry index, so all copies of one
                    // entry share it.
                    data.unitTag = "M_" + curWave + "_" + i;
                    data.SystemUniqueTag = data.unitTag + BattleCache.GetInstance().UnitTagSuffix;

                    MobModelSource sourceMob = mobSource.GetModel();
                    data.loadPath = sourceMob.Model;
                    data.ColliderModify = sourceMob.ColliderModify;


                    data.category = ms.Camp;
                    data.originalCategory = ms.Camp;
                    data.level = ms.Level;
                    data.rank = ms.Rank;
                    data.HPFactor = ms.HPFactor;
                    data.APFactor = ms.APFactor;
                    data.DPFactor = ms.DPFactor;
                    data.AttributeID = ms.MobAttributeID;
                    data.HasShadow = true;
                    data.rotation = new Vector3(0, 180, 0);

                    // A Scale of 0 means "use the model's own scale".
                    if (ms.Scale != 0)
                    {
                        data.scale = Vector3.one * ms.Scale;
                    }
                    else
                    {
                        data.scale = Vector3.one * mobSource.ModelScale;
                    }

                    // A boss given Normal AI switches to ability casting by cooldown; any other AI
                    // passes through unchanged.
                    if (ms.EliteType == EliteType.Boss && ai == AIEnum.Normal)
                    {
                        data.ai = AIEnum.CastAbilityByCD;
                    }
                    else
                    {
                        data.ai = ai;
                    }

                    data.AbilityLevel = ms.AbilityLevel;
                    data.mapIndex = 0;
                    data.IsLast = ms.isLast;
                    data.Height = sourceMob.ModelHeight;

                    int row = (int)mobSource.Row;
                    // Depth per row: row 0 at -7, row 1 at -3.5, row 2 at 0, measured from
                    // startPos.
                    float playPosZ = (row - 2) * 3.5f;
                    int count = ms.Amount;
                    for (int j = 0; j < count; j++)
                    {
                        data.SystemUniqueTag = data.unitTag + BattleCache.GetInstance().UnitTagSuffix;
                        // Indexing by curWave requires InitPos to have produced an entry for this
                        // wave.
                        float posX = colSpace[curWave][row][curIndex[row]];
                        curIndex[row]++;
                        Vector3 pos = new Vector3(posX, 0, playPosZ);
                        data.position = startPos + pos;
                        // Only the position changes between copies; every copy is built from the
                        // same data object.
                        BaseController ctr = BattleManager.CreateUnit(data);
                        Global_HPProgress.CreateBossHP(ms, ctr);
                    }
                }
            }
            // The wave advances even when no entry belonged to it.
            curWave++;
        }
    }

    public static class CheatPreventManager
    {
        private static DateTime _BattleStartServerTime;
        private static DateTime _BattleStartLocalTime;

        public static void RecordBattleStartTime(DateTime serverTime)
        {
            _BattleStartServerTime = serverTime;
            // The local start is read with TimeHelper.GetServerTime, the same call CheckBattleTime
            // uses for the end.
            _BattleStartLocalTime = TimeHelper.GetServerTime();
        }

        /// <summary>
        /// 战斗时间与服务器的战斗时间，如果时间差太多就代表作弊。
        /// </summary>
        /// <returns></returns>
        public static bool CheckBattleTime(DateTime serverTime)
        {
            // 战斗过程花费时间
            TimeSpan serverFightTime = serverTime - _BattleStartServerTime;
            var serverSecondSpan = serverFightTime.TotalSeconds;

            TimeSpan localFightTime = TimeHelper.GetServerTime() - _BattleStartLocalTime;
            var localSecondSpan = localFightTime.TotalSeconds;

            // Server elapsed time is divided by local elapsed time and must lie between 0.5 and 2.
            // With 60 s on the server and 100 s locally the ratio 0.6 passes; with 150 s locally
            // the ratio 0.4 fails.
            var totalSecondSpan = serverSecondSpan / localSecondSpan;
            if (totalSecondSpan < 0.5 || totalSecondSpan > 2)
            {
                // On failure an alert is shown, closing it quits the application, and the method
                // returns false at once.
                Alert.Show("" + TranslationHelper.Translate("Msg_TS"), "" + TranslationHelper.Translate("Msg_KHDSJYC!"), () =>
                {
                    Application.Quit();
                });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decrypt adds back the offset that Encrypt subtracts, so a round trip returns the value
        /// up to floating-point rounding.
        /// </summary>
        public static double Encrypt(this double value)
        {
            return value - 99999.99999d;
        }

        public static double Decrypt(this double value)
        {
            return value + 99999.99999d;
        }

        /// <summary>
        /// XOR with the same constant is its own inverse, so Decrypt(Encrypt(x)) gives back x
        /// exactly.
        /// </summary>
        public static int Encrypt(this int value)
        {
            return value ^ (8780 * 10000 + 1817);
        }

        public static int Decrypt(this int value)
        {
            return value ^ (8780 * 10000 + 1817);
        }
    }
}
