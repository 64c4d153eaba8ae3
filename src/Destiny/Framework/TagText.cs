/*
 * Tag/text pair that can travel in three forms: protobuf, a single caret-joined string, or an
 * anonymous object for JSON.
 */
using ProtoBuf;
using System.Text;

namespace Destiny.Framework
{
    [ProtoContract]
    public class TagText
        :IJSON,ISourceEntity
    {
        public TagText() {       }

        [ProtoMember(1)]
        public string Tag { get; set; }

        [ProtoMember(2)]
        public string Text { get; set; }

        public string Serialize()
        {
            StringBuilder builder = new StringBuilder();
            // Tag "a" and Text "b" give "a^b". Deserialize splits on the same caret, so neither
            // part can contain one if it is to read back unchanged.
            builder.Append(Tag).Append("^");
            builder.Append(Text);
            return builder.ToString();
        }

        public void Deserialize(string data)
        {
            var array = StringHelper.SplitTrim(data, "^");
            // A missing part becomes an empty string, so "a" gives Tag "a" and Text "".
            this.Tag = LinqHelper.GetString(array, 0, string.Empty);
            this.Text = LinqHelper.GetString(array, 1, string.Empty);
        }

        public object ToJSON()
        {
            return new
            {
                this.Tag,
                this.Text
            };
        }
    }
}
