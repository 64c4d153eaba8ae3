using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// One picture piece of a dialogue image, with its position.
    /// </summary>
    [ProtoContract]
    public class DialogueImgComponent
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public string Path { get; set; }

        [ProtoMember(3)]
        public float PosX { get; set; }

        [ProtoMember(4)]
        public float PosY { get; set; }
    }
}
