/*
 * Defines five row models for ranking lists: one carrying fighting power, one for guilds, one
 * carrying MaxFloor and TotalStar, one carrying StoneNumber and one carrying Score. They share
 * rank, previous rank, level, name and avatar fields and differ in the value shown. Every class
 * after the first has an IsMine flag, computed on each read against the gamer cached in
 * LocalCache, so it reflects whoever is logged in when the list is drawn.
 */
using System.Collections.Generic;

namespace Destiny.Game
{
    public class Ladder_UI
    {
        public Ladder_UI()
        {
        }

        public LadderType Type;
        public int Rank { get; set; }
        public int PreviousRank { get; set; }
        public int Fighting { get; set; }
        public string GamerName { get; set; }
        public string GuildName { get; set; }
        public int Level { get; set; }
        public int VIPLevel { get; set; }
        /// <summary>
        /// No constructor in this file fills DisplayValueList, so it stays null until the code
        /// building the row assigns it.
        /// </summary>
        public List<int> DisplayValueList { get; set; }
        public int HeadIndex { get; set; }
        public string GamerID { get; set; }
        public int AvatarAura { get; set; }
    }

    public class GuildLadder_UI
    {
        public GuildLadder_UI()
        {
        }

        public LadderType Type;
        public int Rank { get; set; }
        public int PreviousRank { get; set; }
        public int Fighting { get; set; }
        public string GuildName { get; set; }
        public int Level { get; set; }
        public string Icon { get; set; }
        public string GuildID { get; set; }
        public int MemberNumber { get; set; }
        public int MaxMemberNumber { get; set; }
        /// <summary>
        /// The comparison is by string: LocalCache.Gamer.GuildData.GuildID is turned into text with
        /// ToString before matching the GuildID stored on the row. The two formats must agree for a
        /// row to count as the gamer's own guild.
        /// </summary>
        public bool IsMine{get{ return GuildID == LocalCache.Gamer.GuildData.GuildID.ToString();}}
    }

    public class VoidTestLadder_UI
    {
        public VoidTestLadder_UI()
        {
        }

        public LadderType Type;
        public int Rank { get; set; }
        public int PreviousRank { get; set; }
        public int MaxFloor { get; set; }
        public string GamerName { get; set; }
        public string GuildName { get; set; }
        public int Level { get; set; }
        public int VIPLevel { get; set; }
        public List<int> DisplayValueList { get; set; }
        public int HeadIndex { get; set; }
        public string GamerID { get; set; }
        public int AvatarAura { get; set; }
        public int TotalStar { get; set; }
        /// <summary>
        /// True when the row's GamerID equals the local gamer's GamerID under case-sensitive string
        /// equality.
        /// </summary>
        public bool IsMine {
            get {
                return GamerID == LocalCache.Gamer.GamerID;
            }
        }
    }
    public class StoneLadder_UI
    {
        public StoneLadder_UI()
        {
        }

        public LadderType Type;
        public int Rank { get; set; }
        public int PreviousRank { get; set; }
        public int StoneNumber { get; set; }
        public string GamerName { get; set; }
        public string GuildName { get; set; }
        public int Level { get; set; }
        public int VIPLevel { get; set; }
        public List<int> DisplayValueList { get; set; }
        public int HeadIndex { get; set; }
        public string GamerID { get; set; }
        public int AvatarAura { get; set; }
        public bool IsMine {
            get {
                return GamerID == LocalCache.Gamer.GamerID;
            }
        }
    }
    
    public class RankingMatchLadder_UI
    {
        public RankingMatchLadder_UI()
        {
        }

        public LadderType Type;
        public int Rank { get; set; }
        public int PreviousRank { get; set; }
        public int Score { get; set; }
        public string GamerName { get; set; }
        public string GuildName { get; set; }
        public int Level { get; set; }
        public int VIPLevel { get; set; }
        public List<int> DisplayValueList { get; set; }
        public int HeadIndex { get; set; }
        public string GamerID { get; set; }
        public int AvatarAura { get; set; }
        public bool IsMine {
            get {
                return GamerID == LocalCache.Gamer.GamerID;
            }
        }
    }
}
