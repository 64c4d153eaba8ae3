/*
 * A reward placed at a tagged position in a zone. Serialize writes PositionTag and RewardID as
 * '^'-terminated parts, so tag "P1" with reward 5 gives "P1^5^". Deserialize reads the parts back
 * by index, with an empty string and 0 as the defaults.
 */
using Destiny.Framework;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Destiny.Game
{
	[global::ProtoBuf.ProtoContract]
	public class ZoneEgg : ISourceEntity
	{
		public ZoneEgg()
		{
		}

		[global::ProtoBuf.ProtoMember(1)]
		public string PositionTag { get; set; }

		[global::ProtoBuf.ProtoMember(2)]
		public int RewardID { get; set; }

		public string RewardName
		{
			get
			{
				// Looks up the reward source by RewardID and yields an empty string when there is
				// none.
				RewardSource source = SourceCache<RewardSource>.GetSource(this.RewardID);
				string result;
				if (source == null)
				{
					result = string.Empty;
				}
				else
				{
					result = source.Name;
				}
				return result;
			}
		}

		public string Serialize()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(this.PositionTag).Append("^");
			stringBuilder.Append(this.RewardID).Append("^");
			return stringBuilder.ToString();
		}

		public void Deserialize(string data)
		{
			string[] parts = StringHelper.SplitTrim(data, "^");
			this.PositionTag = LinqHelper.GetString(parts, 0, string.Empty);
			this.RewardID = LinqHelper.GetInt(parts, 1, 0);
		}
	}
}
