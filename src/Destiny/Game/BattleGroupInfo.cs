/*
 * ProtoBuf message for one side of a battle, matched on the wire by member numbers 1 to 16. The
 * lists and Pet start as empty objects, so a message that leaves them out still yields non-null
 * members.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// One side of a battle: a gamer with the heroes and the pet he brings.
    /// </summary>
    [ProtoContract]
    public class BattleGroupInfo
    {
        /// <summary>
        /// BattleCache.MyGroup finds the local gamer's entry by this ID.
        /// </summary>
        [ProtoMember(1)]
        public string GamerID;

        /// <summary>
        /// Returned by BattleCache.MyGroup. When no entry matches, MyGroup uses 1 instead.
        /// </summary>
        [ProtoMember(2)]
        public int Group;

        [ProtoMember(3)]
        public string ControllerName;

        [ProtoMember(4)]
        public int Level;

        [ProtoMember(5)]
        public int Avatar;

        [ProtoMember(6)]
        public int AvatarAura;

        [ProtoMember(7)]
        public int Fighting;

        [ProtoMember(8)]
        public string GuildName;

        [ProtoMember(9)]
        public string GuildIcon;

        [ProtoMember(10)]
        public int FormationGroupID;

        [ProtoMember(11)]
        public int FormationGroupLevel;

        [ProtoMember(12)]
        public float ReputationRatio;

        [ProtoMember(13)]
        public List<BattleHeroInfo> HeroInfoList = new List<BattleHeroInfo>();

        [ProtoMember(14)]
        public BattlePetInfo Pet = new BattlePetInfo();

        [ProtoMember(15)]
        public List<AttributeValue> AttributeList = new List<AttributeValue>();

        [ProtoMember(16)]
        public List<HeroEntanglement> EntanglementList = new List<HeroEntanglement>();
    }
}
