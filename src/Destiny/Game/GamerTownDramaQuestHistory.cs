namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The drama quests done in one town and the reward steps already taken.
    /// </summary>
    [ProtoContract]
    public class GamerTownDramaQuestHistory
    {
        [ProtoMember(1)]
        public int TownID;

        [ProtoMember(2)]
        public int Number;

        [ProtoMember(3)]
        public List<int> RewardedNumberList = new List<int>();
    }
}
