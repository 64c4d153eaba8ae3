using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A place the game can send the player to, such as where an item comes from.
    /// </summary>
    [ProtoContract]
    public class Redirection
    {
        [ProtoMember(1)]
        public RedirectionType Type { get; set; }

        [ProtoMember(2)]
        public string ID { get; set; }
    }
}
