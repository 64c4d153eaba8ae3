namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// The gamer's best in one secret realm: the hardest level cleared, the highest level opened and the score.
    /// </summary>
    [ProtoContract]
    public class MiJingBestRecord
    {
        [ProtoMember(1)]
        public int MiJingID;

        [ProtoMember(2)]
        public int DifficultyLevel;

        [ProtoMember(3)]
        public int EnableDifficulty;

        [ProtoMember(4)]
        public int Score;

        [ProtoMember(5)]
        public int CompleteDifficulty;

        public MiJingSource Data { get { return SourceCache<MiJingSource>.GetSource(this.MiJingID); } }
    }
}
