namespace Destiny.Mijing
{
    /// <summary>
    /// Who moves a secret realm unit: a story script or the player.
    /// </summary>
    public enum MijingUnitEnum
    {
        Story,
        Controllable,
    }
}
