/*
 * None is 0, then Prepare, Reward, Complete and Locked at 1 to 4.
 */
namespace Destiny.Game
{
    public enum CopyTreasureStatus
    {
        None,
        Prepare,
        Reward,
        Complete,
        Locked
    }
}
