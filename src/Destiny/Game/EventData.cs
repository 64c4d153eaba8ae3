namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A quest event the server keeps for the gamer, keyed by EventID.
    /// </summary>
    [ProtoContract]
    public class EventData
    {
        [ProtoMember(1)]
        public int EventID;
    }
}
