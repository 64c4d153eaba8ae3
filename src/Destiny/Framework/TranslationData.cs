/*
 * Protobuf contract for a key/value string pair. The parameterless constructor leaves both
 * properties null.
 */
using ProtoBuf;

namespace Destiny.Framework
{
    [ProtoContract]
    public class TranslationData
    {
        public TranslationData() { }
        public TranslationData(string key, string value)
        {
            this.Key = key;
            this.Value = value;
        }

        [ProtoMember(1)]
        public string Key { get;set; }
        [ProtoMember(2)]
        public string Value { get;set; }
    }
}
