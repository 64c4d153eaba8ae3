using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// An objective of a quest or activity: what triggers it and how far it goes.
    /// </summary>
    [ProtoContract]
    public class Objective
    {
        [ProtoMember(1)]
        public int Group { get; set; }

        [ProtoMember(2)]
        public ObjectiveTriggerType TriggerType { get; set; }

        [ProtoMember(3)]
        public int TriggerValue { get; set; }

        [ProtoMember(4)]
        public string Code { get; set; }

        [ProtoMember(5)]
        public int MaxStatus { get; set; }

        [ProtoMember(6)]
        public string Param { get; set; }

        /// <summary>
        /// The translated texts; the owning table fills them from its TextList.
        /// </summary>
        public string Text { get; set; }

        public string ObjectiveCompleteText { get; set; }

        public string ObjectiveCompleteBrief { get; set; }

        public string ObjectiveNPCTalkTitle { get; set; }

        public string ObjectiveNPCTalkContent { get; set; }

        /// <summary>
        /// The code a progress objective carries for this objective.
        /// </summary>
        public string GetCode()
        {
            return Code;
        }
    }
}
