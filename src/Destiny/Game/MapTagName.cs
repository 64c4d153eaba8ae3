/*
 * Pairs a map area tag with its display name. The '^'-separated form holds only Tag, so tag "A"
 * serializes to "A^". Name comes from translation text through ZoneSource.LoadMapTagName.
 */
using Destiny.Framework;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Destiny.Game
{
	[global::ProtoBuf.ProtoContract]
	public class MapTagName : ISourceEntity
	{
		public MapTagName()
		{
		}

		[global::ProtoBuf.ProtoMember(1)]
		public string Tag { get; set; }

		[global::ProtoBuf.ProtoMember(2)]
		public string Name { get; set; }

		public string Serialize()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(this.Tag).Append("^");
			return stringBuilder.ToString();
		}

		public void Deserialize(string data)
		{
			this.Tag = CollectionHelper.Get<string>(StringHelper.SplitTrim(data, "^"), 0);
		}
	}
}
