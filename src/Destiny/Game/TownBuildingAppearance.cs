using ProtoBuf;

namespace Destiny.Game
{
    /// <summary>
    /// A skin of a town's building on the zone map, shown once its quest is rewarded.
    /// </summary>
    [ProtoContract]
    public class TownBuildingAppearance
    {
        [ProtoMember(1)]
        public int QuestID { get; set; }

        [ProtoMember(2)]
        public string EffectName { get; set; }
    }
}
