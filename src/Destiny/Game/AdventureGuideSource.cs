/*
 * Holds one protobuf row of the adventure guide table, with the ISource ID backed by
 * AdventureGuideID. AdventureWindow gives each entry of ConfigList its own quest button, in list
 * order, and hides spare buttons. Entries beyond the window's button count are never shown there.
 */
using Destiny.Framework;
using ProtoBuf;
using System.Collections.Generic;

namespace Destiny.Game
{
    /// <summary>
    /// Adventure guide table: a guide stage with its quests and rewards.
    /// </summary>
    [ProtoContract]
    public class AdventureGuideSource : ISource
    {
        public AdventureGuideSource()
        {
            ConfigList = new List<AdventureGuideQuestConfig>();
            RewardList = new List<MaterialItem>();
        }

        [ProtoMember(1)]
        public int SourceVersion { get; set; }

        /// <summary>
        /// Matched against the gamer's guide history to tell whether the reward was taken, and sent
        /// with the total-reward request.
        /// </summary>
        [ProtoMember(2)]
        public int AdventureGuideID { get; set; }

        [ProtoMember(3)]
        public string Name { get; set; }

        [ProtoMember(4)]
        public List<AdventureGuideQuestConfig> ConfigList { get; set; }

        [ProtoMember(5)]
        public List<MaterialItem> RewardList { get; set; }

        [ProtoMember(6)]
        public int Order { get; set; }

        public int SourceID { get { return AdventureGuideID; } set { AdventureGuideID = value; } }

        public string SourceName { get { return Name; } }

        public void Initialize()
        {
        }
    }
}
