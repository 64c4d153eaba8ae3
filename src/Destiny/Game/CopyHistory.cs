namespace Destiny.Game
{
    using System.Collections.Generic;
    using System.Linq;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// The gamer's record of one copy: stars, today's wins and resets, the deepest level and the chests taken.
    /// </summary>
    [ProtoContract]
    public class CopyHistory
    {
        [ProtoMember(1)]
        public int CopyID;

        [ProtoMember(2)]
        public int StarLevel;

        [ProtoMember(3)]
        public int DailyWinTimes;

        [ProtoMember(4)]
        public int DailyBuyTimes;

        [ProtoMember(5)]
        public int MaxFinishedLevel;

        [ProtoMember(6)]
        public List<int> ChestList = new List<int>();

        public CopySource Data { get { return SourceCache<CopySource>.GetSource(this.CopyID); } }

        /// <summary>
        /// The copy this one opens (the one that requires it), or null.
        /// </summary>
        public CopySource RelationCopy
        {
            get { return SourceCache<CopySource>.GetSourceList().FirstOrDefault(t => t.RequireCopyID == this.CopyID); }
        }

        public bool HasRewardedChest(int chestID)
        {
            return this.ChestList.Contains(chestID);
        }
    }
}
