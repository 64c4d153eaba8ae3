namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A fashion (outfit) a hero owns; ExpiredTime is MinValue for one that never expires.
    /// </summary>
    [ProtoContract]
    public class Fashion
    {
        [ProtoMember(1)]
        public int HeroID;

        [ProtoMember(2)]
        public int FashionID;

        [ProtoMember(3)]
        public DateTime ExpiredTime;

        public bool HasExpired { get { return ExpiredTime != DateTime.MinValue && TimeHelper.GetRemainTime(ExpiredTime) <= 0; } }
    }
}
