using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// What the player must meet to take an adventure quest.
    /// </summary>
    [ProtoContract]
    public class AdventureQuestRequirement
    {
        [ProtoMember(1)]
        public int RequireHeroLevel { get; set; }

        [ProtoMember(2)]
        public int RequireBasicRoleID { get; set; }

        [ProtoMember(3)]
        public int RequireCampaignID { get; set; }

        [ProtoMember(4)]
        public int RequireVipLevel { get; set; }

        [ProtoMember(5)]
        public int RequireHeroID { get; set; }
    }
}
