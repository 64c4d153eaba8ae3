/*
 * Protobuf contract for an owned stone with a count and a level; Data fetches its definition from
 * SourceCache on each read, and IsNew has no ProtoMember, so it is not serialized.
 */
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	[ProtoContract]
	public class Stone
	{	
		public Stone()
        {

		}

        //魔晶编号
		[ProtoMember(1)]
		public int StoneID { get; set; }

		//数量
		[ProtoMember(2)]
		public int Number { get; set; }

        //等级
        [ProtoMember(3)]
        public int Level { get; set; }

        public StoneSource Data
        {
            get { return SourceCache<StoneSource>.GetSource(this.StoneID); }
        }

        public bool IsNew { get; set; }
	}
}
