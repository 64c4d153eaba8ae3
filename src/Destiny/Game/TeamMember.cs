namespace Destiny.Game
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A gamer in a team: the heroes and pet they bring and whether they are ready.
    /// </summary>
    [ProtoContract]
    public class TeamMember
    {
        [ProtoMember(1)]
        public Guid GamerID;

        [ProtoMember(2)]
        public string Name;

        [ProtoMember(3)]
        public int Fighting;

        [ProtoMember(4)]
        public bool HasJoin;

        [ProtoMember(5)]
        public bool IsReady;

        [ProtoMember(6)]
        public List<int> HeroIDList = new List<int>();

        [ProtoMember(7)]
        public List<HeroDisplay> HeroList = new List<HeroDisplay>();

        [ProtoMember(8)]
        public int PetID;

        [ProtoMember(9)]
        public int PetLevel;

        public bool IsMine { get { return GamerID.ToString() == LocalCache.Gamer.GamerID; } }
    }
}
