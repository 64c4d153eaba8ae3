namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// A saved hero group of the gamer: its id and hero ids.
    /// </summary>
    [ProtoContract]
    public class FormationGroup
    {
        [ProtoMember(1)]
        public int GroupID;

        [ProtoMember(2)]
        public List<int> HeroList = new List<int>();
    }
}
