namespace Destiny.Mijing
{
    /// <summary>
    /// The animation a secret realm unit is playing.
    /// </summary>
    public enum MijingAnimateEnum
    {
        Idle,
        Run,
    }
}
