using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// The town the gamer entered (reply to TownEnter): its ID and the groups its town battle starts with.
    /// </summary>
    [ProtoContract]
    public class TownInfo
    {
        [ProtoMember(1)]
        public int TownID { get; set; }

        [ProtoMember(2)]
        public List<GamerGroup> GroupList { get; set; } = new List<GamerGroup>();
    }
}
