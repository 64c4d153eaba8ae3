/*
 * Protobuf contract for the collected fragments of one stone, compared against the fragment count
 * in the stone's definition.
 */
using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
	[ProtoContract]
	public class StoneFragment
	{	
		public StoneFragment()
        {

		}

        //魔晶ID
		[ProtoMember(1)]
		public int StoneID { get; set; }

		//数量
		[ProtoMember(2)]
		public int Number { get; set; }

        public StoneSource Data
        {
            get { return SourceCache<StoneSource>.GetSource(this.StoneID); }
        }

        public int MinNumber
        {
            get { return Data != null ? Data.FragmentItemNumber : 0; }
        }

        public bool IsGetted
        {
            // A definition needing 30 makes 30 true and 29 false; when Data is null, MinNumber is
            // 0.
            get { return this.Number >= MinNumber; }
        }
	}
}
