namespace Destiny.Game
{
    using System.Collections.Generic;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// The gamer's daily activity: which activity runs, the group progress, the rewards taken and the buffs.
    /// </summary>
    [ProtoContract]
    public class GamerDailyActivityData
    {
        [ProtoMember(1)]
        public int DailyActivityID;

        [ProtoMember(2)]
        public List<DailyActivityProgress> ProgressList = new List<DailyActivityProgress>();

        [ProtoMember(3)]
        public List<DailyActivityReward> RewardList = new List<DailyActivityReward>();

        [ProtoMember(4)]
        public DailyActivityBuffType BuffType;

        [ProtoMember(5)]
        public int BuffLevel;

        [ProtoMember(6)]
        public DailyActivityBuffType ExtraBuffType;

        /// <summary>
        /// The table row of the running activity; null when none.
        /// </summary>
        public DailyActivitySource Data
        {
            get { return SourceCache<DailyActivitySource>.GetSource(DailyActivityID); }
        }
    }
}
