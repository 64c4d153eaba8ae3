using Destiny.Framework;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// An ability a MoJing suit grants at a number of pieces.
    /// </summary>
    [ProtoContract]
    public class MoJingSuitAbility
    {
        [ProtoMember(1)]
        public int AbilityID { get; set; }

        [ProtoMember(2)]
        public int RequireMoJingNumber { get; set; }

        [ProtoMember(3)]
        public Rarity Rarity { get; set; }

        [ProtoMember(4)]
        public int AbilityLevel { get; set; }

        public AbilitySource Data
        {
            get { return SourceCache<AbilitySource>.GetSource(AbilityID); }
        }
    }
}
