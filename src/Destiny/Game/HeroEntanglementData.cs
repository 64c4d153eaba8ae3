using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// The attributes an entanglement grants at one star level.
    /// </summary>
    [ProtoContract]
    public class HeroEntanglementData
    {
        public HeroEntanglementData()
        {
            AttributeList = new List<AttributeValue>();
        }

        [ProtoMember(1)]
        public int StarLevel { get; set; }

        [ProtoMember(2)]
        public List<AttributeValue> AttributeList { get; set; }

        [ProtoMember(3)]
        public int Fighting { get; set; }
    }
}
