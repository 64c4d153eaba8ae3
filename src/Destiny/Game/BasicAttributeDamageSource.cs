namespace Destiny.Game
{
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A hero's basic attribute damage type, as its tip tells it: name and description.
    /// </summary>
    [ProtoContract]
    public class BasicAttributeDamageSource : ISource
    {
        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        [ProtoMember(2)]
        public int BasicAttributeDamageID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public string Description { get; set; }

        public int SourceID
        {
            get { return BasicAttributeDamageID; }
            set { BasicAttributeDamageID = value; }
        }

        public string SourceName
        {
            get { return Name; }
        }

        public void Initialize()
        {
        }
    }
}
