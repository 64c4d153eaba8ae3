namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A secret realm's need of heroes of one basic role.
    /// </summary>
    [ProtoContract]
    public class MiJingRoleRequire
    {
        [ProtoMember(1)]
        public int BasicRoleID;

        [ProtoMember(2)]
        public int Number;
    }
}
