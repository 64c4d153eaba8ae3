namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A fight a secret realm monster offers to heroes of a feature (the client only carries it along).
    /// </summary>
    [ProtoContract]
    public class MiJingMonsterFeatureBattle
    {
    }
}
