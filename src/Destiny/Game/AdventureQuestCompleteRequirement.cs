using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// What the heroes sent on an adventure quest must meet to complete it.
    /// </summary>
    [ProtoContract]
    public class AdventureQuestCompleteRequirement
    {
        [ProtoMember(1)]
        public int RequireHeroLevel { get; set; }

        [ProtoMember(2)]
        public int RequireHeroBasicRoleID { get; set; }

        [ProtoMember(3)]
        public int RequireHeroNumber { get; set; }
    }
}
