namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A hero the gamer lends to others, with how often it was hired.
    /// </summary>
    [ProtoContract]
    public class ShadowHero
    {
        [ProtoMember(1)]
        public Hero Hero;

        [ProtoMember(2)]
        public BasicRoleType RoleType;

        [ProtoMember(3)]
        public int HireTimes;

        [ProtoMember(4)]
        public int GetHireTimes;
    }
}
