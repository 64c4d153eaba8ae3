namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A research line of the technology module: what it yields and when it is done.
    /// </summary>
    [ProtoContract]
    public class TechnologyProductLine
    {
        [ProtoMember(1)]
        public int Order;

        [ProtoMember(2)]
        public TechnologyProductLineType Type;

        [ProtoMember(3)]
        public int RewardValue;

        [ProtoMember(4)]
        public DateTime CompleteTime;

        [ProtoMember(5)]
        public double Ratio;

        /// <summary>
        /// A production on the line, running or done, its reward not yet taken.
        /// </summary>
        public bool IsBusy { get { return RewardValue > 0; } }

        /// <summary>
        /// Done and its reward not yet taken.
        /// </summary>
        public bool IsComplete { get { return IsBusy && TimeHelper.GetRemainTime(CompleteTime) <= 0; } }
    }
}
