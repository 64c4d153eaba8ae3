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
    }
}
