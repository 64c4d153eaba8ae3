namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The comments the gamer voted up or down.
    /// </summary>
    [ProtoContract]
    public class GamerCommentData
    {
        [ProtoMember(1)]
        public List<Guid> UpCommentList = new List<Guid>();

        [ProtoMember(2)]
        public List<Guid> DownCommentList = new List<Guid>();
    }
}
