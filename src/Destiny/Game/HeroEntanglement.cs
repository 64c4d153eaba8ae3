namespace Destiny.Game
{
    using System.Linq;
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

        public HeroEntanglementSource Data { get { return Destiny.Framework.SourceCache<HeroEntanglementSource>.GetSource(HeroEntanglementID); } }

        // A bond counts once it has a star.
        public bool HasActive { get { return StarLevel > 0; } }

        // How many heroes the bond ties together.
        public int HeroNumber { get { return Data == null ? 0 : Data.HeroList.Count; } }

        // The star level the bond's first grade asks for.
        public int RequireStar { get { return Data == null || Data.EntanglementList.Count == 0 ? 0 : Data.EntanglementList.Min(t => t.StarLevel); } }
    }
}
