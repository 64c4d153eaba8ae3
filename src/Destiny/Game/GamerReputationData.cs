namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's reputations, the reward history, the crowned reputation and the unlocked crowns.
    /// </summary>
    [ProtoContract]
    public class GamerReputationData
    {
        [ProtoMember(1)]
        public List<Reputation> ReputationList = new List<Reputation>();

        [ProtoMember(2)]
        public List<ReputationRewardHistory> HistoryList = new List<ReputationRewardHistory>();

        [ProtoMember(3)]
        public int CrownReputationID;

        [ProtoMember(4)]
        public List<int> UnlockCrownIDList = new List<int>();

        /// <summary>
        /// Set once the server's data has arrived; not sent.
        /// </summary>
        public bool HasData { get; set; }
    }
}
