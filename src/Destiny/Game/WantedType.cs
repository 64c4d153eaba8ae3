namespace Destiny.Game
{
    /// <summary>
    /// The grades of a wanted order, from 1 (the values WantedHelper.GetWantedType is given).
    /// </summary>
    public enum WantedType
    {
        Silver = 1,
        Gold,
        Platinum,
        Diamond,
    }
}
