namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// An event that may happen on a treasure map path, kept in the table as "EventID^".
    /// </summary>
    [ProtoContract]
    public class TreasuremapEvent : ISourceEntity
    {
        [ProtoMember(1)]
        public int EventID;

        public string Serialize()
        {
            return EventID + "^";
        }

        public void Deserialize(string data)
        {
            EventID = data.Split('^').GetInt(0, 0);
        }
    }
}
