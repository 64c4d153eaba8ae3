using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A line a follower says when its trigger fires.
    /// </summary>
    [ProtoContract]
    public class FollowerTalk
    {
        [ProtoMember(1)]
        public FollowerTriggerType TriggerType { get; set; }

        [ProtoMember(2)]
        public string TriggerValue { get; set; }

        /// <summary>
        /// The line, the quests it waits for, and whether it is said without chance.
        /// </summary>
        public string Talk { get; set; }
        public bool NeedForceTalk { get; set; }
        public int RequireAcceptQuestHidden { get; set; }
        public int RequireAcceptQuestVisible { get; set; }
        public int RequireCompleteQuestHidden { get; set; }
        public int RequireCompleteQuestVisible { get; set; }
        public FollowerTalkActivate Activate { get; set; }
    }
}
