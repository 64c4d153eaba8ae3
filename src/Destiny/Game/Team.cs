/*
 * Protobuf-net data for a team, kept in public fields: team and leader Guids, team type, source
 * id, difficulty and the member list.
 */
namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A secret land team: its leader and members.
    /// </summary>
    [ProtoContract]
    public class Team
    {
        [ProtoMember(1)]
        public Guid TeamID;

        [ProtoMember(2)]
        public Guid LeaderID;

        [ProtoMember(3)]
        public TeamType Type;

        [ProtoMember(4)]
        public int SourceID;

        [ProtoMember(5)]
        public int Difficulty;

        [ProtoMember(6)]
        public List<TeamMember> MemberList;
    }
}
