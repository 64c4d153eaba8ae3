namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// The gamer's silver league state; the client only keeps it.
    /// </summary>
    [ProtoContract]
    public class GamerSilverLeagueData
    {
    }
}
