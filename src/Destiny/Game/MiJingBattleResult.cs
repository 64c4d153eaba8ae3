namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The outcome of a fight with a secret realm monster: the score won and left, and the heroes' health after it.
    /// </summary>
    [ProtoContract]
    public class MiJingBattleResult
    {
        [ProtoMember(1)]
        public string MonsterTag;

        [ProtoMember(2)]
        public int GainScore;

        [ProtoMember(3)]
        public int RemainScore;

        [ProtoMember(4)]
        public int DeadTime;

        [ProtoMember(5)]
        public int MiJingRemainTime;

        [ProtoMember(6)]
        public List<HPData> MyHeroList = new List<HPData>();
    }
}
