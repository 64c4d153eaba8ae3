namespace Destiny.Game
{
    /// <summary>
    /// Status code of a special activity reward group (ActivityUIHelper): Finish means its reward can be claimed.
    /// </summary>
    public enum SpecialActivityStatus
    {
        Finish = 1
    }
}
