namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A talk that starts when the player reaches its place in a secret realm room.
    /// </summary>
    [ProtoContract]
    public class MiJingDialog : IMiJingEvent
    {
        [ProtoMember(1)]
        public string Tag { get; set; }

        [ProtoMember(2)]
        public MiJingEventType Type
        {
            get { return MiJingEventType.Dialog; }
            set { }
        }

        [ProtoMember(3)]
        public int RoomID { get; set; }

        [ProtoMember(4)]
        public MiJingDialogType DialogType;
    }
}
