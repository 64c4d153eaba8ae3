// The HUD's and the guide's player state: the systems that have something new for the gamer, the novice guide's step, and the gamer's levels.
using System.Collections.Generic;

namespace GameServer
{
    public partial class PlayerState
    {
        // Level -> the gamer's total experience that completes it (as the gamer experience table says).
        public Dictionary<int, int> GamerLevelExp = new Dictionary<int, int>();
    }

    public partial class Account
    {
        // The systems whose red point is lit.
        public List<RedPointSystemType> RedPoints = new List<RedPointSystemType>();
        // The last step of the novice guide the client reported.
        public int GuideStep;
    }
}
