// The game modes' player state: copies, arena, void tower, treasure maps, ranking match and wanted; what the server knows of
// their tables.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        public List<CopyHistory> CopyHistoryList = new List<CopyHistory>();
        public int ChapterOrder;
        public GamerArenaData ArenaData = new GamerArenaData();
        public ArenaGamerData ArenaShadowData = new ArenaGamerData { BattleGamer = new BattleGamer() };
        public List<ArenaGamerDisplay> ArenaOpponentList = new List<ArenaGamerDisplay>();
        // The opponents the arena's next refresh offers.
        public List<ArenaGamerDisplay> ArenaNextOpponentList = new List<ArenaGamerDisplay>();
        public ArenaGroupTheme ArenaGroupTheme = new ArenaGroupTheme();
        public string ArenaGroupName = "2";
        public GamerVoidTestData VoidTestData = new GamerVoidTestData();
        public int VoidTestMaxFloor;
        public List<TreasuremapDisplay> TreasuremapList = new List<TreasuremapDisplay>();
        public int TreasuremapBuyQueueNumber;
        // The day's quick finishes of expeditions.
        public int TreasuremapQuickFinishTimes;
        // The expeditions of the list in full: their events and what they found.
        public List<Treasuremap> Treasuremaps = new List<Treasuremap>();
        public RankingMatchGamerDisplay RankingMatchData = new RankingMatchGamerDisplay();
        // The heroes of the formation a ranking match search waits with, none while not searching.
        public string RankingMatchSearchHeroes;
        // The token the gamer's search gave it, by which the cross server knows it.
        public string CrossServerToken;
        public GamerWantedData WantedData = new GamerWantedData();
        public List<WantedRefreshData> WantedRefreshList = new List<WantedRefreshData>();
    }

    public partial class PlayerState
    {
        // Copy ID -> its row of the copy table: the energy a win costs, the items it drops, its resets' costs, its chest's
        // drop group.
        public Dictionary<int, CopySource> Copies = new Dictionary<int, CopySource>();
        // Dungeon ID -> its row of the dungeon table: the battles it is fought on (the first), the energy it costs, the
        // items it drops.
        public Dictionary<int, SecretLandSource> SecretLands = new Dictionary<int, SecretLandSource>();
        // Wanted ID -> the battle its target is fought on (as the wanted table says).
        public Dictionary<int, int> WantedBattles = new Dictionary<int, int>();
        // Wanted ID -> the items of its target's drop group (as the wanted table's NormalDropGroupID gives them).
        public Dictionary<int, List<Item>> WantedDrops = new Dictionary<int, List<Item>>();
        // Floor -> the void tower's test on it (a battle's guard, a chest, buffs for sale).
        public Dictionary<int, VoidTest> VoidTestFloors = new Dictionary<int, VoidTest>();
        // Map ID -> the money an hour of its expedition costs (as the treasure map table says).
        public Dictionary<int, int> TreasuremapMoney = new Dictionary<int, int>();
        // Reward ID -> an arena chest of the day's challenges: its values, and in RelatedValue the challenges it asks (as the
        // reward table's CompareValue).
        public Dictionary<int, Reward> ArenaDailyWinRewards = new Dictionary<int, Reward>();
        // The root IDs of the battlefield stones the mijings' hard difficulties bring.
        public List<int> StoneBattleField = new List<int>();
        // Rank type -> the arena's ladder of that type.
        public Dictionary<int, List<ArenaGamerDisplay>> ArenaRanks = new Dictionary<int, List<ArenaGamerDisplay>>();
        // The score a won ranking match gives.
        public int RankingMatchWinScore;
        // Group * 10 + wins -> the money the ranking match's day's chest of those wins gives (as the reward table's row says).
        public Dictionary<int, int> RankingMatchChestMoney = new Dictionary<int, int>();
    }
}
