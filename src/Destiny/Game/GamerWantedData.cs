namespace Destiny.Game
{
    using System.Collections.Generic;
    using ProtoBuf;

    /// <summary>
    /// The gamer's wanted board: the wanted NPC groups by rarity and the wanted history.
    /// </summary>
    [ProtoContract]
    public class GamerWantedData
    {
        [ProtoMember(1)]
        public List<WantedNpcGroup> GroupList = new List<WantedNpcGroup>();

        [ProtoMember(2)]
        public List<WantedHistory> HistoryList = new List<WantedHistory>();
    }
}
