using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Activity table row read by the custom loader; it is loaded by no table list.
    /// </summary>
    [ProtoContract]
    public class ActivitySource : ISource
    {
        public ActivitySource()
        {
            TextList = new List<TagText>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int AbilityID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<TagText> TextList { get; set; }

        public int SourceID { get { return AbilityID; } set { AbilityID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
