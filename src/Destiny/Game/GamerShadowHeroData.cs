namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's shadow heroes: the hire tables, the hired hero, today's hires and the heroes set out.
    /// </summary>
    [ProtoContract]
    public class GamerShadowHeroData
    {
        [ProtoMember(1)]
        public List<ShadowHeroHireTable> HireList = new List<ShadowHeroHireTable>();

        [ProtoMember(2)]
        public ShadowHeroHire HireHero;

        [ProtoMember(3)]
        public int HireTimes;

        [ProtoMember(4)]
        public List<ShadowHeroSetData> HasSetList = new List<ShadowHeroSetData>();

        /// <summary>
        /// The daily renew: today's hires start again.
        /// </summary>
        public void Reset()
        {
            HireTimes = 0;
        }
    }
}
