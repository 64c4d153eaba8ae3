/*
 * One line of cutscene dialogue in a zone, stored with protobuf. Its '^'-separated string form
 * carries only IsNPC, read back with false as the default. Text is filled from translation data by
 * ZoneSource.
 */
using Destiny.Framework;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace Destiny.Game
{
	[global::ProtoBuf.ProtoContract]
	public class DramaDialogue : ISourceEntity
	{
		public DramaDialogue()
		{
		}

		[global::ProtoBuf.ProtoMember(1)]
		public bool IsNPC { get; set; }

		[global::ProtoBuf.ProtoMember(2)]
		public string Text { get; set; }

		public string Serialize()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(this.IsNPC).Append("^");
			return stringBuilder.ToString();
		}

		public void Deserialize(string data)
		{
			string[] parts = StringHelper.SplitTrim(data, "^");
			this.IsNPC = LinqHelper.GetBool(parts, 0, false);
		}
	}
}
