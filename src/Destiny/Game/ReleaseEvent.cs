namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// An event a secret realm monster sets free once it is beaten (the client only carries it along).
    /// </summary>
    [ProtoContract]
    public class ReleaseEvent
    {
    }
}
