namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A span of the day, in minutes from midnight: when an activity or a mode is open.
    /// </summary>
    [ProtoContract]
    public class TimeDurationSpan
    {
        public TimeDurationSpan()
        {
        }

        public TimeDurationSpan(int startMinute, int endMinute)
        {
            this.StartMinute = startMinute;
            this.EndMinute = endMinute;
        }

        [ProtoMember(1)]
        public int StartMinute;

        [ProtoMember(2)]
        public int EndMinute;
    }
}
