namespace Destiny.Game
{
    /// <summary>
    /// What a follower NPC gives; the value is the explore (ExploreSource) the follower is set to:
    /// Light is the follower's row, beside the teleporter's 20 and the wanted's 21 (row 1 is the
    /// quest board, Global_Explore's default).
    /// </summary>
    public enum NPCDropType
    {
        None,
        Light = 22
    }
}
