/*
 * Protobuf-net data for one unit on a secret realm map: its tag, event type, prefab path,
 * position, a free list of strings, an event name and five event effects tied to it.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// A unit placed on a secret realm map, with its event effects.
    /// </summary>
    [ProtoContract]
    public class MijingUnitConfig
    {
        public MijingUnitConfig()
        {
            // ListData starts empty, so readers need no null check even when the serialized unit
            // held no entries.
            ListData = new List<string>();
        }

        [ProtoMember(1)]
        public string Tag { get; set; }

        [ProtoMember(2)]
        public MiJingEventType Type { get; set; }

        [ProtoMember(3)]
        public string Path { get; set; }

        [ProtoMember(4)]
        public string Position { get; set; }

        [ProtoMember(5)]
        public List<string> ListData { get; set; }

        [ProtoMember(6)]
        public string EventName { get; set; }

        /// <summary>
        /// Tag numbers, not declaration order, set the wire layout, so StartEvent is still read as
        /// tag 11 although it is listed last; keep each number unchanged or older data reads into
        /// the wrong effect.
        /// </summary>
        [ProtoMember(7)]
        public MijingEventEffect TriggerEvent { get; set; }

        [ProtoMember(8)]
        public MijingEventEffect TriggerHero { get; set; }

        [ProtoMember(9)]
        public MijingEventEffect EndEvent { get; set; }

        [ProtoMember(10)]
        public MijingEventEffect EndHero { get; set; }

        [ProtoMember(11)]
        public MijingEventEffect StartEvent { get; set; }
    }
}
