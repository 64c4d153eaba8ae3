using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// What the heroes sent must meet for an adventure quest's extra drop.
    /// </summary>
    [ProtoContract]
    public class AdventureQuestExtraRequirement
    {
        [ProtoMember(1)]
        public int RequireHeroLevel { get; set; }

        [ProtoMember(2)]
        public int RequireHeroMobType { get; set; }

        [ProtoMember(3)]
        public int RequireHeroBasicRole { get; set; }

        [ProtoMember(4)]
        public int RequireHeroNumber { get; set; }
    }
}
