// Part P3's player state: the systems that have something new for the gamer, and the novice guide's step.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        // The systems whose red point is lit.
        public List<RedPointSystemType> RedPoints = new List<RedPointSystemType>();
        // The last step of the novice guide the client reported.
        public int GuideStep;
    }
}
