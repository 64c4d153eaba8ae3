using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// A node of an NPC guard path and the battles fought there.
    /// </summary>
    [ProtoContract]
    public class NPCGuardNode
    {
        public NPCGuardNode()
        {
            BattleList = new List<int>();
        }

        [ProtoMember(1)]
        public string Tag { get; set; }

        [ProtoMember(2)]
        public List<int> BattleList { get; set; }

        [ProtoMember(3)]
        public int Time { get; set; }
    }
}
