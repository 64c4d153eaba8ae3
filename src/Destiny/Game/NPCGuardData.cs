using System;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// The gamer's escort of a zone NPC: the guard, the path node reached, the NPC's health left
    /// (a fraction) and the times of the current stretch of its walk.
    /// </summary>
    [ProtoContract]
    public class NPCGuardData
    {
        [ProtoMember(1)]
        public int GuardID { get; set; }

        [ProtoMember(2)]
        public string Tag { get; set; }

        [ProtoMember(3)]
        public float NPCHP { get; set; }

        [ProtoMember(4)]
        public DateTime StartMoveTime { get; set; }

        [ProtoMember(5)]
        public DateTime EndMoveTime { get; set; }
    }
}
