namespace Destiny.Game
{
    /// <summary>
    /// Explore (ExploreSource) IDs the code itself sets on an NPC; Wanted is the wanted target's row.
    /// </summary>
    public static class NPCExploreEnum
    {
        public const int Wanted = 21;
    }
}
