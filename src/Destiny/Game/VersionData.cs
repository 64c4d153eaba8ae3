namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// The server's version answer: the game version and one resource version per key ("all", "base", "data", ...).
    /// </summary>
    [ProtoContract]
    public class VersionData
    {
        [ProtoMember(1)]
        public string Version;

        [ProtoMember(2)]
        public List<KeyValueString> InfoList = new List<KeyValueString>();
    }
}
