namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// The server's login ticket; the client keeps it as it came and sends it back with its requests.
    /// </summary>
    [ProtoContract]
    public class Passport
    {
    }
}
