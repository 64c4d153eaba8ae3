namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A hero bond the gamer has raised: its star level and the fighting power it adds.
    /// </summary>
    [ProtoContract]
    public class HeroEntanglement
    {
        [ProtoMember(1)]
        public int HeroEntanglementID;

        [ProtoMember(2)]
        public int StarLevel;

        [ProtoMember(3)]
        public int Fighting;

        public HeroEntanglementSource Data { get { return SourceCache<HeroEntanglementSource>.GetSource(this.HeroEntanglementID); } }

        /// <summary>
        /// The bond's star level has reached one of its levels.
        /// </summary>
        public bool HasActive { get { return Data != null && Data.EntanglementList.Exists(t => t.StarLevel <= StarLevel); } }

        /// <summary>
        /// How many heroes the bond takes.
        /// </summary>
        public int HeroNumber { get { return Data == null ? 0 : Data.HeroList.Count; } }

        /// <summary>
        /// The star level the bond's first level needs.
        /// </summary>
        public int RequireStar { get { return Data == null || Data.EntanglementList.Count == 0 ? 0 : Data.EntanglementList[0].StarLevel; } }
    }
}
