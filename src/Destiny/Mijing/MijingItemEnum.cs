namespace Destiny.Mijing
{
    /// <summary>
    /// The state of a secret realm map object: idle, waiting for the player to arrive, or set off.
    /// </summary>
    public enum MijingItemEnum
    {
        None,
        WaitPlayer,
        Trigger,
    }
}
