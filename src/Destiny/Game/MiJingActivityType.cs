/*
 * Explicit None (0), the default, and ExtraDropGroupID (1).
 */
namespace Destiny.Game
{
    public enum MiJingActivityType
    {
        None = 0,
        ExtraDropGroupID = 1
    }
}
