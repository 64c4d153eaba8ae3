using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A span in which a town is locked again: from a quest or campaign until a quest.
    /// </summary>
    [ProtoContract]
    public class TownLockSpan
    {
        [ProtoMember(1)]
        public ConditionEnum LockCondition { get; set; }

        [ProtoMember(2)]
        public int LockID { get; set; }

        [ProtoMember(3)]
        public int UnLockQuestID { get; set; }

        [ProtoMember(4)]
        public string Text { get; set; }
    }
}
