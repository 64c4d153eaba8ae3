namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The followers the gamer has, by id.
    /// </summary>
    [ProtoContract]
    public class GamerFollowerData
    {
        [ProtoMember(1)]
        public List<int> FollowerList = new List<int>();
    }
}
