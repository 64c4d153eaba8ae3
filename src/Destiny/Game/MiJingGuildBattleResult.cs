namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The outcome of a fight with a guild secret realm boss: the damage done, the boss's progress and the heroes' health.
    /// </summary>
    [ProtoContract]
    public class MiJingGuildBattleResult
    {
        [ProtoMember(1)]
        public long MyDamage;

        [ProtoMember(2)]
        public double Percentage;

        [ProtoMember(3)]
        public int UseTime;

        [ProtoMember(4)]
        public int MiJingRemainTime;

        [ProtoMember(5)]
        public List<HPData> MyHeroList = new List<HPData>();
    }
}
