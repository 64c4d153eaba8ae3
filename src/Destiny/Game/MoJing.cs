namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Destiny.Framework;
    using ProtoBuf;

    /// <summary>
    /// A magic crystal the gamer owns, by unique id.
    /// </summary>
    [ProtoContract]
    public class MoJing
    {
        [ProtoMember(1)]
        public Guid UniqueID;

        [ProtoMember(2)]
        public int MoJingID;

        [ProtoMember(3)]
        public int Level;

        [ProtoMember(4)]
        public int Exp;

        [ProtoMember(5)]
        public int Fighting;

        [ProtoMember(6)]
        public double UpgradeRatio;

        [ProtoMember(7)]
        public int UpgradeTimes;

        /// <summary>
        /// Uses left of a material crystal.
        /// </summary>
        [ProtoMember(8)]
        public int MaterialTimes;

        [ProtoMember(9)]
        public int BuyMaterialTimes;

        [ProtoMember(10)]
        public DateTime ExpiredTime;

        [ProtoMember(11)]
        public List<int> PrefixIDList = new List<int>();

        /// <summary>
        /// Rerolled prefixes waiting to be chosen.
        /// </summary>
        [ProtoMember(12)]
        public List<MoJingTempPrefix> TempPrefixList = new List<MoJingTempPrefix>();

        [ProtoMember(13)]
        public int RefreshPrefixTimes;

        [ProtoMember(14)]
        public bool ShowEffect;

        [ProtoMember(15)]
        public bool IsNew;

        [ProtoMember(16)]
        public bool IsBreak;

        public MoJingSource Data { get { return SourceCache<MoJingSource>.GetSource(this.MoJingID); } }

        /// <summary>
        /// The prefix rows of PrefixIDList, those the table has.
        /// </summary>
        public List<MoJingPrefixSource> PrefixDataList
        {
            get { return PrefixIDList.Select(id => SourceCache<MoJingPrefixSource>.GetSource(id)).Where(source => source != null).ToList(); }
        }

        public string Name { get { return Data == null ? string.Empty : Data.Name; } }

        public int MaxLevel { get { return Data == null ? 0 : Data.MaxLevel; } }

        public bool IsMaterial { get { return Data != null && Data.MaxMaterialTimes > 0; } }

        public bool NeedEnergy { get { return IsMaterial && MaterialTimes <= 0; } }

        /// <summary>
        /// A material crystal past its expiry time.
        /// </summary>
        public bool HasExpired { get { return IsMaterial && ExpiredTime != DateTime.MinValue && ExpiredTime <= DateTime.Now; } }

    }
}
