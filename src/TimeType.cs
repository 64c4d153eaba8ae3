// Stands in for the game's missing TimeType: timer intervals in seconds, as TimerManager takes them.
public static class TimeType
{
    public const int Second = 1;
}
