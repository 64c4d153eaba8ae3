using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// A reward for completing a number of a town's drama quests.
    /// </summary>
    [ProtoContract]
    public class TownDramaQuestReward
    {
        public TownDramaQuestReward()
        {
            RewardItemList = new List<MaterialItem>();
        }

        [ProtoMember(1)]
        public int Number { get; set; }

        [ProtoMember(2)]
        public List<MaterialItem> RewardItemList { get; set; }
    }
}
