using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// An enemy shown for a copy or secret realm.
    /// </summary>
    [ProtoContract]
    public class CopyEnemy
    {
        [ProtoMember(1)]
        public int MobID { get; set; }

        [ProtoMember(2)]
        public EliteType EliteType { get; set; }

        [ProtoMember(3)]
        public int Level { get; set; }

        [ProtoMember(4)]
        public Rarity Rarity { get; set; }

        /// <summary>
        /// A copy of this enemy at the given level, leaving the table row as it is.
        /// </summary>
        public CopyEnemy Clone(int level, int difficulty)
        {
            return new CopyEnemy { MobID = MobID, EliteType = EliteType, Level = level, Rarity = Rarity };
        }

        public MobSource Data { get { return Destiny.Framework.SourceCache<MobSource>.GetSource(MobID); } }

        public string MobName { get { return Data == null ? string.Empty : Data.Name; } }
    }
}
