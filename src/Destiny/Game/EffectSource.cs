/*
 * Effect row, serialized with ProtoBuf: a method name with its string values. MethodValues starts
 * empty. SourceID maps to EffectID and SourceName to Name. Initialize does nothing.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Effect table: the battle effect methods and their values.
    /// </summary>
    [ProtoContract]
    public class EffectSource : ISource
    {
        public EffectSource()
        {
            MethodValues = new List<string>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int EffectID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public string MethodName { get; set; }

        /// <summary>
        /// Values are kept as raw strings. This class parses none of them.
        /// </summary>
        [ProtoMember(5)]
        public List<string> MethodValues { get; set; }

        public int SourceID { get { return EffectID; } set { EffectID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
