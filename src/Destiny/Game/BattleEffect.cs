using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// One effect of an ability or battle, linked to the next ones of its group by order.
    /// </summary>
    [ProtoContract]
    public class BattleEffect
    {
        public BattleEffect()
        {
            EffectValues = new List<string>();
        }

        [ProtoMember(1)]
        public int Group { get; set; }

        [ProtoMember(2)]
        public int Order { get; set; }

        [ProtoMember(3)]
        public int NextOrder { get; set; }

        [ProtoMember(4)]
        public int LeftOrder { get; set; }

        [ProtoMember(5)]
        public int RightOrder { get; set; }

        [ProtoMember(6)]
        public int EffectID { get; set; }

        [ProtoMember(7)]
        public List<string> EffectValues { get; set; }

        /// <summary>
        /// How this effect is entered from the effect before it; set when the links are built.
        /// </summary>
        public BattleEffectEnterType Type { get; set; }

        public BattleEffect NextEffect { get; set; }

        public BattleEffect LeftEffect { get; set; }

        public BattleEffect RightEffect { get; set; }

        public EffectSource Data
        {
            get { return SourceCache<EffectSource>.GetSource(EffectID); }
        }

        /// <summary>
        /// A copy with its own value list and no links.
        /// </summary>
        public BattleEffect Clone()
        {
            return new BattleEffect { Group = Group, Order = Order, NextOrder = NextOrder, LeftOrder = LeftOrder, RightOrder = RightOrder, EffectID = EffectID, EffectValues = new List<string>(EffectValues) };
        }
    }
}
