namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The attributes the gamer has bought in the void tower so far.
    /// </summary>
    [ProtoContract]
    public class VoidTestBuff
    {
        [ProtoMember(1)]
        public List<AttributeValue> AttributeTable = new List<AttributeValue>();
    }
}
