/*
 * Protobuf contract for a language pack, holding a global list of tagged texts, lists of
 * translations keyed by string, and a renew time.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Framework
{
    [ProtoContract]
    public class LanguagePack
    {
        [ProtoMember(1)]
        public List<TagText> GlobalTextList = new List<TagText>();

        [ProtoMember(2)]
        public Dictionary<string, List<Translation>> SourceTranslationTable = new Dictionary<string, List<Translation>>();

        /// <summary>
        /// Has no ProtoMember attribute, so protobuf neither writes nor reads this table.
        /// </summary>
        public Dictionary<string, string> GlobalTranslationTable = new Dictionary<string, string>();

        [ProtoMember(3)]
        public DateTime RenewTime;
    }
}
