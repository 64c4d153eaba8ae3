// Part P8's player state: sign-in, recharge orders.
using System.Collections.Generic;
using Destiny.Game;

namespace GameServer
{
    public partial class Account
    {
        // Today's signed windows and the month's count.
        public GamerSignData SignData = new GamerSignData();
        // Recharge orders the platform has not paid: order ID -> recharge pack (VIPBuyID).
        public Dictionary<string, int> UnpaidOrders = new Dictionary<string, int>();
    }
}
