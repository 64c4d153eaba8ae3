using System;
using System.Diagnostics;
using System.Text;

/// <summary>
/// The game's log sink: joins the parts of a message and writes it to the console, and times
/// the steps of a long load from ResetTimer on.
/// </summary>
public static class Logger
{
    public static LogMode Mode = LogMode.DEBUG;

    private static Stopwatch _timer = Stopwatch.StartNew();

    public static void Log(params object[] messages)
    {
        if (Mode == LogMode.None || messages == null)
        {
            return;
        }
        StringBuilder text = new StringBuilder();
        foreach (object message in messages)
        {
            text.Append(message);
        }
        Console.WriteLine(text.ToString());
    }

    public static void ResetTimer()
    {
        _timer = Stopwatch.StartNew();
    }

    /// <summary>
    /// Logs the milliseconds since ResetTimer, under the number of the step reached.
    /// </summary>
    public static void Timer(int step)
    {
        Log("Timer ", step, ": ", _timer.ElapsedMilliseconds, " ms");
    }
}
