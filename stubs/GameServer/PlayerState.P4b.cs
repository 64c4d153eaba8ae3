// The campaign's state (part P4b): the campaign battle a gamer is in, and the battles' replays the gamer can load.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        public BattleInfo CampaignBattle;
        public List<BattleReplay> BattleReplayList = new List<BattleReplay>();
    }
}
