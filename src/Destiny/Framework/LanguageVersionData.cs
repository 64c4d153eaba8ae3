/*
 * Protobuf contract for a language's version number, with Code joining the numeric type and
 * version into one string.
 */
using ProtoBuf;

namespace Destiny.Framework
{
    [ProtoContract]
    public class LanguageVersionData
    {
        public LanguageVersionData() { }

        [ProtoMember(1)]
        public LanguageType Type { get; set; }

        [ProtoMember(2)]
        public int Version { get; set; }

        public string Code
        {
            get
            {
                // For example, a Type whose value is 2 with Version 5 gives "2&5".
                return string.Format("{0}&{1}", (int)this.Type, this.Version);
            }
        }
    }
}
