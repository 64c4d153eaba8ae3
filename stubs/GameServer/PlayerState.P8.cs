// Part P8's player state: sign-in.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        // Today's signed windows and the month's count.
        public GamerSignData SignData = new GamerSignData();
    }
}
