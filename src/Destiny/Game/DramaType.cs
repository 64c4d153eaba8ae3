namespace Destiny.Game
{
    /// <summary>
    /// What a drama step of the map is for.
    /// </summary>
    public enum DramaType
    {
        None,
        TalkNPC,
        ChangeNPCState
    }
}
