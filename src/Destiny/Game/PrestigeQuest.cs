/*
 * Protobuf record that holds, for one reputation ID, a list of quest IDs, a list of acceptable
 * counts and a list of finish flags, each starting empty.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    [ProtoContract]
    public class PrestigeQuest
    {
        [ProtoMember(1)]
        public int ReputationID;

        [ProtoMember(2)]
        public List<int> QuestList = new List<int>();

        /// <summary>
        /// 可接取的数量
        /// </summary>
        [ProtoMember(3)]
        public List<int> CanAcceptList = new List<int>();

        /// <summary>
        /// 已完成的数量
        /// </summary>
        [ProtoMember(4)]
        public List<bool> QuestFinishList = new List<bool>();
    }
}
