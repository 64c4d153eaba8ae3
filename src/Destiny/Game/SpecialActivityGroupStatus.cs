namespace Destiny.Game
{
    /// <summary>
    /// Status code of a special activity reward group (ActivityUIHelper): 1 waits to be claimed,
    /// -1 was claimed, -2 is out of reach, 0 is anything else.
    /// </summary>
    public enum SpecialActivityGroupStatus
    {
        WaitingForGet = 1
    }
}
