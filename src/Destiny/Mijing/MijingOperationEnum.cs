namespace Destiny.Mijing
{
    /// <summary>
    /// Whether the secret realm map is taking the player's touches.
    /// </summary>
    public enum MijingOperationEnum
    {
        None,
        GetTouch,
    }
}
