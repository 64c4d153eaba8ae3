/*
 * Holds hero-wide state for one gamer as a protobuf-net contract: crystal, fashion and bond lists,
 * plus purchase and ability-point counters. The three lists are created inline, so a freshly
 * constructed instance never exposes a null list. The ProtoMember numbers are the wire tags and
 * must not be renumbered or reused.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// What the gamer holds for all heroes: crystals, fashions, bonds and the ability points.
    /// </summary>
    [ProtoContract]
    public class GamerHeroData
    {
        /// <summary>
        /// Code can add to this list at once without a null check.
        /// </summary>
        [ProtoMember(1)]
        public List<MoJing> MoJingList = new List<MoJing>();

        [ProtoMember(2)]
        public List<Fashion> FashionList = new List<Fashion>();

        [ProtoMember(3)]
        public List<HeroEntanglement> EntanglementList = new List<HeroEntanglement>();

        [ProtoMember(4)]
        public int BuyMoJingBagNum;

        [ProtoMember(5)]
        public int BuyMoJingBagTimes;

        [ProtoMember(6)]
        public int HeroAbilityPoint;

        [ProtoMember(7)]
        public DateTime LastGainAbilityPointTime;

        [ProtoMember(8)]
        public int DailyBuyAbilityPointTimes;
    }
}
