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
    }
}
