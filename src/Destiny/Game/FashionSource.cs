/*
 * Fashion row, serialized with ProtoBuf, holding a model ID, unlock requirements, game values and
 * appendix entries. The lists start empty through property initializers. SourceID maps to
 * FashionID and SourceName to Name. Initialize does nothing.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A fashion (outfit) of a hero: its model, unlock conditions, values and extra models.
    /// </summary>
    [ProtoContract]
    public class FashionSource : ISource
    {
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int FashionID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public int MobModelID { get; set; }

        /// <summary>
        /// Stored without interpretation. This class does not evaluate the requirements.
        /// </summary>
        [ProtoMember(5)]
        public List<FashionUnlockRequire> UnlockRequireList { get; set; } = new List<FashionUnlockRequire>();

        [ProtoMember(6)]
        public string Img { get; set; }

        [ProtoMember(7)]
        public List<GameValue> GameValueList { get; set; } = new List<GameValue>();

        [ProtoMember(8)]
        public List<FashionAppendix> FashionAppendixList { get; set; } = new List<FashionAppendix>();

        /// <summary>
        /// Both the getter and the setter work on FashionID.
        /// </summary>
        public int SourceID
        {
            get { return FashionID; }
            set { FashionID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        public void Initialize()
        {
        }
    }
}
