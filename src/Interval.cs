/// <summary>
/// Timer intervals in seconds, as TimerManager.AddTask takes them.
/// </summary>
public enum Interval
{
    EverySecond = 1,
}
