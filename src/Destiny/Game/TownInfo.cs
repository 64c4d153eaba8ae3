using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// The town the server puts the gamer in.
    /// </summary>
    [ProtoContract]
    public class TownInfo
    {
        [ProtoMember(1)]
        public int TownID;

        /// <summary>
        /// The gamers in the town, for the battle the client builds to walk it.
        /// </summary>
        [ProtoMember(2)]
        public List<BattleGroupInfo> GroupList = new List<BattleGroupInfo>();
    }
}
