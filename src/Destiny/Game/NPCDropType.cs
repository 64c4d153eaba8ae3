namespace Destiny.Game
{
    /// <summary>
    /// What a follower NPC gives; the value is the explore (ExploreSource) the follower is set to.
    /// </summary>
    public enum NPCDropType
    {
        None,
        Light
    }
}
