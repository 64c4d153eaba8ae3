using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// The gamer's technology state as the server sends it (the tech part adds its lists).
    /// </summary>
    [ProtoContract]
    public class GamerTechData
    {
        [ProtoMember(1)]
        public int TechLevel { get; set; }

        [ProtoMember(2)]
        public int Rank { get; set; }

        [ProtoMember(3)]
        public int MaxRank { get; set; }

        [ProtoMember(4)]
        public bool HasReset { get; set; }

        /// <summary>
        /// Set once the server's data has arrived; not sent.
        /// </summary>
        public bool HasData { get; set; }

        [ProtoMember(5)]
        public List<Technology> TechList { get; set; } = new List<Technology>();

        [ProtoMember(6)]
        public List<TechnologyBuff> BuffList { get; set; } = new List<TechnologyBuff>();

        [ProtoMember(7)]
        public List<TechnologyProductLine> ProductLineList { get; set; } = new List<TechnologyProductLine>();

        public void Clear()
        {
            TechLevel = 0;
            Rank = 0;
            MaxRank = 0;
            HasReset = false;
            HasData = false;
        }
    }
}
