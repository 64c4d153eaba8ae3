namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// Another player's hero that can be, or was, hired.
    /// </summary>
    [ProtoContract]
    public class ShadowHeroHire
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string GamerName;

        [ProtoMember(3)]
        public Hero Hero;

        [ProtoMember(4)]
        public DateTime ExpiredTime;

        /// <summary>
        /// A hire that was made and has run out.
        /// </summary>
        public bool IsExpired { get { return ExpiredTime != DateTime.MinValue && ExpiredTime <= TimeHelper.Now; } }
    }
}
