namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A voice line a mob speaks on a trigger.
    /// </summary>
    [ProtoContract]
    public class MobVoice
    {
        [ProtoMember(1)]
        public VoiceTriggerType Type { get; set; }

        [ProtoMember(2)]
        public string SoundID { get; set; }

        [ProtoMember(3)]
        public string Param { get; set; }
    }
}
