/*
 * Holds protobuf chest state: a reward flag, an open count, and value and drop pairs for the first
 * opening and for normal openings. Stored data is matched by tags 1 to 6, so renumbering the tags
 * breaks it.
 */
using UnityEngine;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class VoidTestChest
    {
        [ProtoMember(1)]
        public bool HasRewarded = false;
        [ProtoMember(2)]
        public int OpenedTimes = 0;

        [ProtoMember(3)]
        public int FirstValue = 0;
        [ProtoMember(4)]
        public int FirstDrop = 0;
        [ProtoMember(5)]
        public int NormalValue = 0;
        [ProtoMember(6)]
        public int NormalDrop = 0;
    }
}
