namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// The weakening the ranking match puts on a gamer's side (the client only keeps it).
    /// </summary>
    [ProtoContract]
    public class RankingMatchModify
    {
    }
}
