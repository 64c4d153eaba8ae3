namespace Destiny.Game
{
    /// <summary>
    /// A quest an NPC of the current area offers.
    /// </summary>
    public class AreaNPCData
    {
        public int QuestID;
        public int MapNPCID;
    }
}
