// The campaign's state: the campaign battle a gamer is in, the battles' replays the gamer can load, its reports.
using System;
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        public BattleInfo CampaignBattle;
        public List<BattleReplay> BattleReplayList = new List<BattleReplay>();
        // When the gamers of the synced battle were ready, from which its turns run.
        public DateTime BattleSyncStart;
        // The reports the gamer made of a chat line or a battle: each its request's vars.
        public List<List<string>> Reports = new List<List<string>>();
    }
}
