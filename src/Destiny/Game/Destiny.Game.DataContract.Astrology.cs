/*
 * Protobuf record of one astrology session: its start and end times, its type, and four tiers
 * (bling, gold, silver, copper), each with a drop group ID and a chance value; Data resolves the
 * static definition by AstrologyID on each read.
 */
namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    [ProtoContract]
    public class Astrology
    {
       
        [ProtoMember(1)]
        public int AstrologyID;

        [ProtoMember(2)]
        public DateTime StartTime;

        [ProtoMember(3)]
        public DateTime EndTime;

        [ProtoMember(4)]
        public int BlingDropGroupID;

        [ProtoMember(5)]
        public int GoldDropGroupID;

        [ProtoMember(6)]
        public int SilverDropGroupID;

        [ProtoMember(7)]
        public int CopperDropGroupID;

        [ProtoMember(8)]
        public AstrologyType Type;

        [ProtoMember(9)]
        public int BlingChance;
        [ProtoMember(10)]
        public int GoldChance;
        [ProtoMember(11)]
        public int SilverChance;
        [ProtoMember(12)]
        public int CopperChance;

        public AstrologySource Data { get { return Destiny.Framework.SourceCache<AstrologySource>.GetSource(this.AstrologyID); } }

    }

}
