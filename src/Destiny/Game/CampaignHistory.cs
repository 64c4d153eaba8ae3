namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// The gamer's record of one campaign: how often it was won.
    /// </summary>
    [ProtoContract]
    public class CampaignHistory
    {
        [ProtoMember(1)]
        public int CampaignID;

        [ProtoMember(2)]
        public int WinTimes;

        /// <summary>
        /// Takes the values of a newer record of the same campaign, keeping this object.
        /// </summary>
        public void RenewData(CampaignHistory history)
        {
            this.WinTimes = history.WinTimes;
        }
    }
}
