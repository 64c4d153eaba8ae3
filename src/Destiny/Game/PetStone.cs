/*
 * Protobuf contract for a stone in a slot; Data looks up the stone's static definition in
 * SourceCache by StoneID on every read.
 */
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class PetStone
    {
        public PetStone()
        {

        }

        //插槽位置
        [ProtoMember(1)]
        public int Position { get; set; }

        //魔晶编号
        [ProtoMember(2)]
        public int StoneID { get; set; }

        /// <summary>
        /// Level has no ProtoMember attribute, so protobuf serialization leaves it out.
        /// </summary>
        public int Level { get; set; }

        public StoneSource Data
        {
            get { return SourceCache<StoneSource>.GetSource(this.StoneID); }
        }
    }
}
