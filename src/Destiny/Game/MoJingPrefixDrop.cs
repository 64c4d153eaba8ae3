using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A prefix a MoJing prefix group can roll.
    /// </summary>
    [ProtoContract]
    public class MoJingPrefixDrop
    {
        [ProtoMember(1)]
        public int MoJingPrefixID { get; set; }
    }
}
