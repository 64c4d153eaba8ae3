/*
 * Protobuf-net contract for a chest: ID, type, contained items and a value. Both constructors
 * start ItemList empty rather than null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class Chest
    {
        public Chest()
        {
            ItemList = new List<Item>();
        }

        public Chest(ChestType type)
        {
            Type = type;
            ItemList = new List<Item>();
        }

        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public ChestType Type { get; set; }

        [ProtoMember(3)]
        public List<Item> ItemList { get; set; }

        [ProtoMember(4)]
        public int Value { get; set; }
    }
}
