/*
 * Holds in memory the ranking lists the gamer has fetched, one list per ranking kind. Unlike the
 * neighbouring data classes it carries no ProtoContract, so protobuf-net never serializes it.
 */
namespace Destiny.Game
{
    using System.Collections.Generic;

    /// <summary>
    /// The rank ladders the gamer has queried, one list per ranking.
    /// </summary>
    public class GamerLadderData
    {
        /// <summary>
        /// The charge list and the consume list are typed by the ILadder interface, so they can
        /// hold any row type that implements it.
        /// </summary>
        public List<ILadder> ChargeLadderList = new List<ILadder>();

        public List<ILadder> ConsumeLadderList = new List<ILadder>();

        public List<LevelLadder> LevelLadderList = new List<LevelLadder>();

        public List<FightingLadder> FightingLadderList = new List<FightingLadder>();

        public List<GuildLevelLadder> ListGuildLadders = new List<GuildLevelLadder>();

        public List<VoidTestLadder> ListVoidLadders = new List<VoidTestLadder>();

        public List<StoneNumberLadder> ListStoneLadders = new List<StoneNumberLadder>();

        public List<RankingMatchLadder> ListRankingMatchLadders = new List<RankingMatchLadder>();
    }
}
