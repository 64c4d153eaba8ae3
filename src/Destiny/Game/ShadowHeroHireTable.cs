namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The heroes up for hire of one kind, and the one hired.
    /// </summary>
    [ProtoContract]
    public class ShadowHeroHireTable
    {
        [ProtoMember(1)]
        public List<ShadowHeroHire> HireList;

        [ProtoMember(2)]
        public ShadowHeroHire HireHero;

        [ProtoMember(3)]
        public int SuccessUseTimes;

        [ProtoMember(4)]
        public DateTime NextRefreshTime;

        [ProtoMember(5)]
        public ShadowHireType Type;
    }
}
