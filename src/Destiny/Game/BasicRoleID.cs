namespace Destiny.Game
{
    /// <summary>
    /// Basic role ids of BasicRoleSource that the code names. The white magician's id is not in the code and
    /// no BasicRoleSource rows ship yet, so it is left at 0 (no role) until the table gives it.
    /// </summary>
    public enum BasicRoleID
    {
        WhiteMagician = 0
    }
}
