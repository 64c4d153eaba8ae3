/*
 * Defines one row of the shop-girl table, loaded through protobuf-net and exposed through ISource
 * and ILanguage. SourceID and SourceName map the table's generic key and name onto GirlID and
 * Name. MobData resolves the linked MobSource row through SourceCache on each read.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Shop girl table: the girl, her lines and her model.
    /// </summary>
    [ProtoContract]
    public class GirlSource : ISource, ILanguage
    {
        /// <summary>
        /// The lists are created in the constructor, so a row whose data has no text or dialog
        /// entries still exposes empty lists rather than null.
        /// </summary>
        public GirlSource()
        {
            TextList = new List<TagText>();
            DialogList = new List<ShopDialog>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int GirlID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        [ProtoMember(5)]
        public List<ShopDialog> DialogList { get; set; }

        [ProtoMember(6)]
        public int MobID { get; set; }

        /// <summary>
        /// This aliases GirlID in both directions. It has no ProtoMember, so only GirlID is written
        /// on the wire.
        /// </summary>
        public int SourceID { get { return GirlID; } set { GirlID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }

        /// <summary>
        /// The MobSource row named by MobID, or null.
        /// </summary>
        public MobSource MobData
        {
            // The row keeps no reference to the MobSource, so each read looks it up again by the
            // current MobID.
            get { return SourceCache<MobSource>.GetSource(MobID); }
        }
    }
}
