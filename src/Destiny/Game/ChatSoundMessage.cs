/*
 * Protobuf-net contract for a voice chat message; the tag numbers are its wire format and must
 * stay stable.
 */
using ProtoBuf;
namespace Destiny.Game
{
    [ProtoContract]
    public class ChatSoundMessage
    {
        [ProtoMember(2)]
        public string SoundContent;

        [ProtoMember(3)]
        public double Time;

        [ProtoMember(4)]
        public ChatMode Mode;

        [ProtoMember(6)]
        public string SoundUniqueID;
    }
}
