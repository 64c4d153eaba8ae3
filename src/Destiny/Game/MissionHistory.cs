namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A finished mission of the gamer; the client only keeps the list.
    /// </summary>
    [ProtoContract]
    public class MissionHistory
    {
    }
}
