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

        [ProtoMember(3)]
        public string Talk { get; set; }

        // A forced line is said whenever its quest rules allow; any other only now and then.
        [ProtoMember(4)]
        public bool NeedForceTalk { get; set; }

        // The quests that must be taken or done (0: none) before the line may be said.
        [ProtoMember(5)]
        public int RequireAcceptQuestHidden { get; set; }

        [ProtoMember(6)]
        public int RequireAcceptQuestVisible { get; set; }

        [ProtoMember(7)]
        public int RequireCompleteQuestHidden { get; set; }

        [ProtoMember(8)]
        public int RequireCompleteQuestVisible { get; set; }

        [ProtoMember(9)]
        public FollowerTalkActivate Activate { get; set; }
    }
}
