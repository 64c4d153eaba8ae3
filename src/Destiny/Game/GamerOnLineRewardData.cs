namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The online-time rewards already taken, by order.
    /// </summary>
    [ProtoContract]
    public class GamerOnLineRewardData
    {
        [ProtoMember(1)]
        public List<int> HistoryList = new List<int>();
    }
}
