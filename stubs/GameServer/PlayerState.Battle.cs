// The battle's state: the battle a gamer is in, and the results of those it finished.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        public BattleInfo Battle;
        public List<BattleResult> BattleResults = new List<BattleResult>();
    }
}
