namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// Small gamer values of several systems: renames, the arena group and daily chat.
    /// </summary>
    [ProtoContract]
    public class GamerExtraData
    {
        [ProtoMember(1)]
        public int ModifyNameTimes;

        [ProtoMember(2)]
        public string ArenaGroupName;

        [ProtoMember(3)]
        public ArenaGroupTheme ArenaGroupTheme = new ArenaGroupTheme();

        [ProtoMember(4)]
        public bool ArenaKingsGroupOpen;

        [ProtoMember(5)]
        public int DailyChatTimes;
    }
}
