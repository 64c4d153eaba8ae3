// The campaign's state (part P4b): the campaign battle a gamer is in.
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        public BattleInfo CampaignBattle;
    }
}
