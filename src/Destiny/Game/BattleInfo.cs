using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// The battle the server starts: its type, its sides, its drops and its settings.
    /// </summary>
    [ProtoContract]
    public class BattleInfo
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public int BattleID;

        [ProtoMember(3)]
        public BattleType Type;

        [ProtoMember(4)]
        public List<BattleGroupInfo> GroupList = new List<BattleGroupInfo>();

        [ProtoMember(5)]
        public BattleInfoVar Var = new BattleInfoVar();

        [ProtoMember(6)]
        public List<Item> DropList = new List<Item>();

        [ProtoMember(7)]
        public List<Item> MysticDropList = new List<Item>();

        [ProtoMember(8)]
        public List<GameValue> ValueList = new List<GameValue>();

        [ProtoMember(9)]
        public List<Chest> ChestList = new List<Chest>();

        [ProtoMember(10)]
        public int RandomSeed;

        /// <summary>
        /// The side of the given gamer, or null when he does not take part.
        /// </summary>
        public BattleGroupInfo GetBattleGroupInfo(string gamerID)
        {
            return GroupList.Find(g => g.GamerID == gamerID);
        }
    }
}
