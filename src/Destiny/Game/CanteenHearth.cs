namespace Destiny.Game
{
    using System;
    using ProtoBuf;

    /// <summary>
    /// A hearth of the canteen and the meal cooking on it.
    /// </summary>
    [ProtoContract]
    public class CanteenHearth
    {
        [ProtoMember(1)]
        public int Index;

        [ProtoMember(2)]
        public int MealID;

        [ProtoMember(3)]
        public DateTime StartTime;

        [ProtoMember(4)]
        public DateTime FinishTime;

        // A meal is on the hearth, cooking or done.
        public bool IsBusy { get { return MealID != 0; } }

        public bool IsFinished { get { return MealID != 0 && TimeHelper.GetRemainTime(FinishTime) <= 0; } }

        /// <summary>
        /// Empties the hearth.
        /// </summary>
        public void Reset()
        {
            MealID = 0;
            StartTime = DateTime.MinValue;
            FinishTime = DateTime.MinValue;
        }
    }
}
