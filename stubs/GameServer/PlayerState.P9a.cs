// Part P9a's player state: copies, arena, void tower, treasure maps, ranking match and wanted.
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
        public ArenaGroupTheme ArenaGroupTheme = new ArenaGroupTheme();
        public string ArenaGroupName = "2";
        public GamerVoidTestData VoidTestData = new GamerVoidTestData();
        public int VoidTestMaxFloor;
        public List<TreasuremapDisplay> TreasuremapList = new List<TreasuremapDisplay>();
        public int TreasuremapBuyQueueNumber;
        public RankingMatchGamerDisplay RankingMatchData = new RankingMatchGamerDisplay();
        // The heroes of the formation a ranking match search waits with, none while not searching.
        public string RankingMatchSearchHeroes;
        // The token the gamer's search gave it, by which the cross server knows it.
        public string CrossServerToken;
        public GamerWantedData WantedData = new GamerWantedData();
        public List<WantedRefreshData> WantedRefreshList = new List<WantedRefreshData>();
    }
}
