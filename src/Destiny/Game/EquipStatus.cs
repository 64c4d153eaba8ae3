namespace Destiny.Game
{
    /// <summary>
    /// Whether a slot has a better equipment waiting in the bag.
    /// </summary>
    public enum EquipStatus
    {
        None,
        HasNew,
    }
}
