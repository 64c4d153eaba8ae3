namespace Destiny.Game
{
    /// <summary>
    /// None is 0 and is the default role type.
    /// </summary>
    public enum BasicRoleType
    {
        None,
        Attack,
        Defense
    }
}
