namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A sound a mob plays on a trigger, optionally only towards one mob.
    /// </summary>
    [ProtoContract]
    public class MobSound
    {
        [ProtoMember(1)]
        public SoundTriggerType Type { get; set; }

        [ProtoMember(2)]
        public int ToMobID { get; set; }

        [ProtoMember(3)]
        public string SoundID { get; set; }

        [ProtoMember(4)]
        public string Param { get; set; }
    }
}
