/*
 * Holds the state of the battle in progress: the server's BattleInfo, the lists and dictionaries
 * filled while it runs, and properties derived from the current battle row. Each read of
 * CurrentBattleSource looks the row up again by CurrentBattleID. curMapIndex uses that row and
 * CurrentScreen to pick a map, and CurrentMap, StartScreen, ScreenCount and CurrentNoExit all read
 * through it. Each of these falls back to a default when no row or map exists. init must run
 * before a battle starts, because counters, the result and most collections keep their values from
 * the previous battle until it does.
 */
using System.Collections.Generic;
using Destiny.Framework;

namespace Destiny.Game
{
    /// <summary>
    /// The battle's own state in the cache: what the server sent, the battle's table row and
    /// what the battle gathered so far.
    /// </summary>
    public partial class BattleCache
    {
        /// <summary>
        /// Read by MyGroup and IsPVP, both of which accept null.
        /// </summary>
        public BattleInfo BattleInfo;
        public TownInfo TownInfo;
        public BattleResult battleResult;
        public AbilitySource BattleSceneBuff;
        public BattleAbility FinalAbility;
        public List<Item> RewardItems = new List<Item>();
        public List<AttributeValue> ListSummonUnitAttrChange = new List<AttributeValue>();
        /// <summary>
        /// init leaves this and the other destiny lists, BattleInfo, TownInfo and the remaining
        /// references untouched.
        /// </summary>
        public List<List<DestinyData>> ListDestinyDatas;
        public List<DestinyData> ListDestinyData = new List<DestinyData>();
        public List<DestinyData> ListDestinyAddition = new List<DestinyData>();
        public List<DestinyData> ListDragLineDefendDestiny = new List<DestinyData>();
        public Dictionary<string, BattleHeroDataModel> BattleHeroDict = new Dictionary<string, BattleHeroDataModel>();
        public Dictionary<string, BattleHeroDataModel> BattleEnemyDict = new Dictionary<string, BattleHeroDataModel>();
        public Dictionary<int, List<TeleporterClickController>> DicMapIndexToTeleporterFrom = new Dictionary<int, List<TeleporterClickController>>();
        public Dictionary<int, List<TeleporterClickController>> DicMapIndexToTeleporterTo = new Dictionary<int, List<TeleporterClickController>>();
        public BattleTalkModel RecordTownData_BattleTalkMode;
        public TransformData HeroRepositionTransData;
        public List<GamerTownDisplay> ListGamerTownDisplay;

        public BattleSource CurrentBattleSource
        {
            // Not stored, so it follows every change of CurrentBattleID, and it is null when no
            // row has that ID.
            get { return SourceCache<BattleSource>.GetSource(CurrentBattleID); }
        }

        /// <summary>
        /// The side (1 or 2) the local gamer fights on.
        /// </summary>
        public int MyGroup
        {
            get
            {
                // Falls back to side 1 when BattleInfo is null or has no group for the local
                // gamer's ID.
                BattleGroupInfo group = BattleInfo == null ? null : BattleInfo.GetBattleGroupInfo(LocalCache.Gamer.GamerID);
                return group == null ? 1 : group.Group;
            }
        }

        public bool IsPVP
        {
            get { return BattleInfo != null && BattleInfo.Type == BattleType.PVP; }
        }

        public bool isNoBattleMode
        {
            get { return CurrentBattleSource != null && CurrentBattleSource.NoBattle; }
        }

        /// <summary>
        /// The map of the battle that holds the current screen.
        /// </summary>
        public int curMapIndex
        {
            get
            {
                List<BattleMap> maps = CurrentBattleSource == null ? null : CurrentBattleSource.BattleMapList;
                if (maps == null)
                {
                    return 0;
                }
                int index = 0;
                // There is no break, so the result is the last map in list order whose ScreenStart
                // is at most CurrentScreen. With starts 1, 4 and 9 and CurrentScreen 5, the index
                // is 1. If no map qualifies, the index stays 0.
                for (int i = 0; i < maps.Count; i++)
                {
                    if (maps[i].ScreenStart <= CurrentScreen)
                    {
                        index = i;
                    }
                }
                return index;
            }
        }

        private BattleMap CurrentMap
        {
            get
            {
                BattleSource source = CurrentBattleSource;
                // The Count check matters because curMapIndex returns 0 for an empty list, and
                // indexing with it would throw.
                return source == null || source.BattleMapList.Count == 0 ? null : source.BattleMapList[curMapIndex];
            }
        }

        public float StartScreen
        {
            // Without a map, both this and ScreenCount report 1.
            get { return CurrentMap == null ? 1 : CurrentMap.ScreenStart; }
        }

        public float ScreenCount
        {
            get { return CurrentMap == null ? 1 : CurrentMap.MapScreenCount; }
        }

        public bool CurrentNoExit
        {
            get { return CurrentMap != null && CurrentMap.NoExit; }
        }

        /// <summary>
        /// Starts the state of a new battle.
        /// </summary>
        public void init()
        {
            // Lists and dictionaries are cleared in place rather than replaced, so the same
            // instances stay in use and anything holding them sees them empty.
            CurrentScreen = 1;
            TimeTurn = 0;
            SpendTurn = 0;
            SpecialRuleCount = 0;
            RuleCorrectCount = 0;
            RuleErrorCount = 0;
            CurrentDeadMonsterAmount = 0;
            CurrentRunMonsterAmount = 0;
            DiedMyUnitCount = 0;
            DiedEnemyUnitCount = 0;
            GoldAmount = 0;
            RewardAmount = 0;
            FinalAbilityAddByDestiny = 0;
            HasSendBattleResult = false;
            // Three stars, one lost for each hero that falls (UnitContainer.RemoveControllerFromCategory).
            battleResult = new BattleResult { Star = 3 };
            LastDieVoice = string.Empty;
            HasClickedFinalAbilityButton = false;
            RewardItems.Clear();
            DicDeadMobIDAmount.Clear();
            VarTable.Clear();
            Events.Clear();
            TimeCounter.Clear();
            ListSummonUnitAttrChange.Clear();
            BattleHeroDict.Clear();
            BattleEnemyDict.Clear();
            DicMapIndexToTeleporterFrom.Clear();
            DicMapIndexToTeleporterTo.Clear();
        }
    }
}
