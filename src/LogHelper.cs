/// <summary>
/// The voice chat's trace lines, written through the game's Logger.
/// </summary>
public static class LogHelper
{
    public static void Log(object message)
    {
        Logger.Log(message);
    }
}
