namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A guild secret realm boss: how far the guild has come towards opening it, and the time it stays.
    /// </summary>
    [ProtoContract]
    public class GuildBoss
    {
        [ProtoMember(1)]
        public int MiJingID;

        [ProtoMember(2)]
        public int BossLevel;

        [ProtoMember(3)]
        public int RefreshNumber;

        [ProtoMember(4)]
        public int WantedNPCNumber;

        [ProtoMember(5)]
        public int RequireNPCNumber;

        [ProtoMember(6)]
        public int TotalSeconds;

        public MiJingSource MiJingData { get { return SourceCache<MiJingSource>.GetSource(this.MiJingID); } }
    }
}
