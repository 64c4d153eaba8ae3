namespace Destiny.Game
{
    /// <summary>
    /// NPC is 0 and is the default.
    /// </summary>
    public enum ArenaGamerType
    {
        NPC,
        Gamer
    }
}
