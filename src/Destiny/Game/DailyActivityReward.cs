namespace Destiny.Game
{
    using ProtoBuf;

    /// <summary>
    /// A daily activity reward the gamer has taken; RewardID 0 means none.
    /// </summary>
    [ProtoContract]
    public class DailyActivityReward
    {
        [ProtoMember(1)]
        public int RewardID;
    }
}
