/*
 * Holds one treasure-map route as a target zone, a target tag and an ordered event list. The route
 * is stored either by protobuf member number or as '$'-delimited text, and Serialize and
 * Deserialize must mirror each other.
 */
using Destiny.Framework;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Destiny.Game
{
    [ProtoContract]
    public class TreasuremapPath : ISourceEntity
    {
        public TreasuremapPath()
        {
            EventList = new List<TreasuremapEvent>();
        }

        [ProtoMember(1)]
        public int TargetZone { get; set; }

        [ProtoMember(2)]
        public string TargetTag { get; set; }

        [ProtoMember(3)]
        public List<TreasuremapEvent> EventList { get; set; }

        /// <summary>
        /// Example: zone 3, tag "A" and events e1 and e2 give "3$A$e1*e2*$", and an empty event
        /// list gives "3$A$$". Event text must contain no '$', because Deserialize splits the whole
        /// string on '$' first.
        /// </summary>
        public string Serialize()
        {
            StringBuilder buffer = new StringBuilder();

            buffer.Append(TargetZone).Append("$");
            buffer.Append(TargetTag).Append("$");
            foreach (TreasuremapEvent evt in EventList)
            {
                buffer.Append(evt.Serialize()).Append("*");
            }
            buffer.Append("$");

            return buffer.ToString();
        }

        public void Deserialize(string data)
        {
            string[] values = data.Split('$');
            TargetZone = values.GetInt(0, 0);
            TargetTag = values.Get(1);
            EventList = SerializationHelper.DeserializeEntityList<TreasuremapEvent>(values.GetString(2, string.Empty).SplitTrim("*").ToList());
        }
    }

    [ProtoContract]
    public class TreasureMapNode
    {
        [ProtoMember(1)]
        public string Tag;
        [ProtoMember(2)]
        public int Zone;
    }
}
