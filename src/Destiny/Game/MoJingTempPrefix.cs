namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// One reroll of a crystal's prefixes, offered to replace the current ones.
    /// </summary>
    [ProtoContract]
    public class MoJingTempPrefix
    {
        [ProtoMember(1)]
        public List<int> MoJingPrefixList = new List<int>();
    }
}
