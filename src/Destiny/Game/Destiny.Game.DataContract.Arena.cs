/*
 * Protobuf data contracts for arena ranking: per-gamer standing, streaks and challenge history,
 * display snapshots with hero and pet line-ups, opponent slots, groups with a themed set of attack
 * and defence abilities, and a cache wrapper that carries gamers and groups as two flat lists. The
 * number in each ProtoMember is the field's wire identity, so renumbering or reusing one breaks
 * reading of data written earlier. Every list field starts as an empty list, so code can add to it
 * without a null check. ArenaRewardRank is a plain rank-to-reward pair outside the protobuf
 * contract.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;

    using ProtoBuf;

    [ProtoContract]
    public class ArenaGamerData
    {
        [ProtoMember(1)]
        public int Rank;

        [ProtoMember(2)]
        public Guid GamerID;

        /// <summary>
        /// Initialized here because protobuf-net writes nothing for an empty list, so without it a
        /// gamer with no history would read back as null.
        /// </summary>
        [ProtoMember(3)]
        public List<ArenaChallengeHistory> HistoryList = new List<ArenaChallengeHistory>();

        [ProtoMember(4)]
        public int WinStreak;

        [ProtoMember(5)]
        public int PreviousRank;

        [ProtoMember(6)]
        public int TotalWin;
         
        [ProtoMember(7)]
        public BattleGamer BattleGamer;



        [ProtoMember(8)]
        public string GuildName;
        [ProtoMember(9)]
        public int GroupID;
        [ProtoMember(10)]
        public ArenaGamerType Type;

        [ProtoMember(11)]
        public int BestRank;

        [ProtoMember(12)]
        public int BestKingGroupRank;

        [ProtoMember(13)]
        public bool RequireResearchOpponent;
        
        [ProtoMember(14)]
        public int BestWinStreak;

        [ProtoMember(15)]
        public int NPCTag;

        [ProtoMember(16)]
        public int FormationGroupID;


    }

    [ProtoContract]
    public class ArenaChallengeHistory
    {
        [ProtoMember(1)]
        public Guid TargetID;
        [ProtoMember(2)]
        public string Name;
        [ProtoMember(3)]
        public bool IsChallenge;
        [ProtoMember(4)]
        public int Rank;
        [ProtoMember(5)]
        public bool HasWin;
        [ProtoMember(6)]
        public DateTime Date;
        [ProtoMember(7)]
        public string Avatar;
        [ProtoMember(8)]
        public int Level;
        [ProtoMember(9)]
        public Guid BattleReplayID;
        [ProtoMember(10)]
        public int VIPLevel;
        [ProtoMember(11)]
        public int AvatarAura;

    }

    [ProtoContract]
    public class ArenaGamerDisplay
    {
        [ProtoMember(1)]
        public Guid GamerID;
        [ProtoMember(2)]
        public string Name;
        [ProtoMember(3)]
        public int Level;
        [ProtoMember(4)]
        public string Avatar;
        [ProtoMember(5)]
        public int Rank;
        [ProtoMember(6)]
        public int Fighting;
        [ProtoMember(7)]
        public int PreviousRank;
        [ProtoMember(8)]
        public List<BattleHeroInfo> BattleHeroList = new List<BattleHeroInfo>();
        [ProtoMember(9)]
        public string GuildName;
        [ProtoMember(10)]
        public BattlePetInfo Pet = new BattlePetInfo();
        [ProtoMember(11)]
        public int VIPLevel;
        [ProtoMember(12)]
        public int AvatarAura;

        /// <summary>
        /// Compares the Guid's default string form (lowercase, hyphenated) with the locally cached
        /// gamer ID, so a match needs that cached string in the same format.
        /// </summary>
        public bool IsMine { get { return GamerID.ToString() == LocalCache.Gamer.GamerID; } }
    }


    [ProtoContract]
    public class ArenaOpponent
    {
        [ProtoMember(1)]
        public int Index;
        [ProtoMember(2)]
        public Guid TargetID;
        [ProtoMember(3)]
        public int Rank;
    }

    [ProtoContract]
    public class ArenaGroup
    {
        /// <summary>
        /// Parameterless constructor for protobuf-net, which creates the object before filling its
        /// fields from the stream.
        /// </summary>
        public ArenaGroup()
        {
        }

        public ArenaGroup(int groupID, ArenaGroupType type)
        {
            GroupID = groupID;
            Type = type;
        }
         

        [ProtoMember(1)]
        public int GroupID;

        [ProtoMember(2)]
        public ArenaGroupType Type;

        [ProtoMember(3)]
        public ArenaGroupTheme Theme = new ArenaGroupTheme();

        /// <summary>
        /// Has no ProtoMember, so this list is not serialized and is empty after a group is
        /// deserialized; ArenaCacheData carries gamers in its own separate list.
        /// </summary>
        public List<ArenaGamerData> GamerList = new List<ArenaGamerData>();

    }


    [ProtoContract]
    public class ArenaCacheData
    {
        [ProtoMember(1)]
        public List<ArenaGamerData> GamerList = new List<ArenaGamerData>();
        [ProtoMember(2)]
        public List<ArenaGroup> GroupList = new List<ArenaGroup>();
    }

    [ProtoContract]
    public class ArenaGroupTheme
    {

        [ProtoMember(1)]
        public string Name;

        [ProtoMember(2)]
        public List<Ability> AttackAbilityList = new List<Ability>();

        [ProtoMember(3)]
        public List<Ability> DefenceAbilityList = new List<Ability>();
    }

    /// <summary>
    /// Not a protobuf contract; pairs a rank with a double reward value.
    /// </summary>
    public class ArenaRewardRank
    {
        public int Rank;
        public double Reward;

        public ArenaRewardRank(int rank, double reward)
        {
            this.Rank = rank;
            this.Reward = reward;
        }

    }
     
}
